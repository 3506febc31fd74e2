/*
 * Builds login signatures. GenerarFirma1 hashes the upper-cased user name followed by the password
 * with SHA-1. GenerarFirma2 hashes that digest followed by the GenerarCst counter and returns
 * lowercase hex.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Zaltarex
{
    public class Seguridad
    {
        public static int GenerarCst()
        {
            var now = DateTime.Now;
            var origen = new DateTime(2008, 10, 21);
            // Counts three per elapsed second, rounds to a long, then wraps into an int; ten
            // seconds gives 30.
            return unchecked((int)Convert.ToInt64((now - origen).TotalSeconds * 3));
        }
        public static byte[] GenerarFirma1(string usuario, string contrasena)
        {
            var sha1 = SHA1.Create();
            var a = Encoding.UTF8.GetBytes(usuario.ToUpper());
            var b = Encoding.UTF8.GetBytes(contrasena);
            var c = a.Concat(b).ToArray();
            return sha1.ComputeHash(c);
        }

        public static string GenerarFirma2(byte[] firma1, int cst)
        {
            // Four bytes in the platform's byte order.
            var a = BitConverter.GetBytes(cst);
            var s = firma1.Concat(a).ToArray();
            var sha1 = System.Security.Cryptography.SHA1.Create();
            var m = sha1.ComputeHash(s);
            return ByteArrayToString(m);
        }

        public static string ByteArrayToString(byte[] ba)
        {
            // Two lowercase hex digits per byte, so a 20-byte SHA-1 digest becomes 40 characters.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

	}
}
