/*
 * Describes one server call made of credentials, a Clave string and named parameters. It is
 * serialised as an object with "aut", "clave" and "par", where "par" is an array of {"n": name,
 * "v": value} objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Json;

namespace Zaltarex.JSon
{
    public class Solicitud
    {
        public Auth Auth;
        public string Clave;
        public Dictionary<string, string> Parametros;
        public Solicitud(Auth auth, string clave, params string[] parametros)
        {
            this.Auth = auth;
            this.Clave = clave;

            this.Parametros = GenerarParametros(parametros);
        }

        /// <summary>
        /// Reads the arguments as alternating name and value pairs. For example, ("a","1","b")
        /// gives {a:"1", b:""}, because a trailing name with no value gets an empty string. A
        /// repeated name throws from Dictionary.Add.
        /// </summary>
        public static Dictionary<string, string> GenerarParametros(params string[] parametros)
        {
            bool esNombre = true;
            string nombre = "";
            var dic = new Dictionary<string, string>();

            foreach (var p in parametros)
            {
                if (esNombre)
                {
                    nombre = p;
                    esNombre = false;
                }
                else
                {
                    esNombre = true;
                    dic.Add(nombre, p);
                    nombre = "";
                }
            }
            if (nombre != "")
            {
                dic.Add(nombre, "");
            }

            return dic;
        }

        public string ObtenerJsonString()
        {
            // Each parameter becomes an object with "n" and "v"; the cast is there because
            // JsonArray takes JsonValue items.
            var lst =
                (from item in this.Parametros
                 select new JsonObject
                 (
                     new KeyValuePair<string, JsonValue>("n", item.Key),
                     new KeyValuePair<string, JsonValue>("v", item.Value)
                 )
                 ).Cast<JsonValue>().ToList();

            var js = new JsonArray(lst);

            var jsolic = new JsonObject
            (
                new KeyValuePair<string, JsonValue>("aut", Auth.ObtenerJSonObject()),
                new KeyValuePair<string, JsonValue>("clave", Clave),
                new KeyValuePair<string, JsonValue>("par", js)
            );
            return jsolic.ToString();
        }
    }
}
