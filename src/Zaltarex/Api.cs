/*
 * Builds signed calls to a JSON web service and wraps each one in a Solicitud. The Solicitud's
 * Proceso delegate does the blocking HTTP work, and its ProcesoFinalizado delegate turns the
 * captured status and body into a Respuesta through EntregarResultado. IniciarSesion has to come
 * first: it creates the Sesion, stores it in SesionActual, and fills in the user, signature bytes,
 * counter, server and app id that Solicitar and SubirArchivo read later. Each later call signs
 * with the current Cst and then advances it. The named wrappers only pass a service key plus
 * alternating name and value strings to Solicitar.
 */
using Zaltarex;
using Zaltarex.JSon;
using Zaltarex.Navegacion;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Zaltarex
{
    public class Api
    {
        /// <summary>
        /// IdAplicacion and ResHorizontal feed ObtenerElementosMenu. IdAplicacion is separate from
        /// the session's own IdAplicacion, which IniciarSesion receives as a parameter.
        /// </summary>
        public static string RutaCache = "";
        public static string IdAplicacion = "";
        public static int ResHorizontal;
        /// <summary>
        /// Replaced by each IniciarSesion call. The request delegates read it when their Proceso
        /// runs, not when the Solicitud is built.
        /// </summary>
        public static Sesion SesionActual;

        public Api()
        {
        }

        /// <summary>
        /// The parameter list alternates field name and value: "Fecha", fecha, "Tipo", tipo.
        /// </summary>
        public static Solicitud ObtenerMovimientosDia(string fecha, string tipo)
        {
            return Solicitar("MOVDIARECARGAMATIC", "Fecha", fecha, "Tipo", tipo);
        }

        public static Solicitud ObtenerMovimientosTelefono(string telefono)
        {
            return Solicitar("MOVTELRECARGAMATIC", "Telefono", telefono);
        }

        public static Solicitud ObtenerBalance(string fecha)
        {
            return Solicitar("BALRECARGAMATIC", "Fecha", fecha);
        }

        public static Solicitud ObtenerUltimosMovimientos()
        {
            return Solicitar("ULTMOVRECARGAMATIC");
        }

        public static Solicitud ObtenerBancos(string app)
        {
            return Solicitar("REPBANAPP", "AppId", app);
        }

        public static Solicitud ObtenerDashboard()
        {
            return Solicitar("DASHMOVRECARGAMATIC");
        }

        /// <summary>
        /// Never sends the passwords themselves. Each one is prefixed with the uppercased user
        /// name, hashed with SHA-1 over UTF-8, and rendered as 40 uppercase hex characters. For
        /// example, hash bytes 0A FF become "0A-FF" from BitConverter and then "0AFF" once the
        /// dashes are removed.
        /// </summary>
        public static Solicitud CambiarContraseña(string contraseñaAnterior, string contraseñaNueva)
        {
            // Usuario was lowercased at login, so ToUpper here gives one fixed casing however the
            // user typed the name.
            string textoAnterior = SesionActual.Usuario.ToUpper() + contraseñaAnterior;
            string textoNuevo = SesionActual.Usuario.ToUpper() + contraseñaNueva;
            SHA1 sha = SHA1.Create();
            byte[] bytesAnterior = Encoding.UTF8.GetBytes(textoAnterior);
            byte[] bytesNuevo = Encoding.UTF8.GetBytes(textoNuevo);
            byte[] hashAnterior = sha.ComputeHash(bytesAnterior);
            byte[] hashNuevo = sha.ComputeHash(bytesNuevo);
            return Solicitar("CAMPASSRECARGAMATIC",
                "PasswordAnterior", BitConverter.ToString(hashAnterior).Replace("-", ""),
                "PasswordNuevo", BitConverter.ToString(hashNuevo).Replace("-", ""));
        }

        public static Solicitud ObtenerProductos(string app)
        {
            return Solicitar("OBTPRODRECARGAMATIC", "AppId", app);
        }

        /// <summary>
        /// The quantity is fixed at "1", so each call requests a single unit of the product.
        /// </summary>
        public static Solicitud RealizarRecarga(string telefono, string producto)
        {
            return Solicitar("VENTA", "destino", telefono, "cantidad", "1", "producto", producto);
        }

        /// <summary>
        /// Maps the seven arguments, in order, onto the service's field names, with urlficha sent
        /// as "Ficha".
        /// </summary>
        public static Solicitud ReportarCompra(string cuentabanco, string folio, string movimiento, string importe, string fecha, string urlficha, string comentario)
        {
            return Solicitar("GENSOLAPP",
                "Cuenta_Banco", cuentabanco,
                "Folio", folio,
                "Movimiento", movimiento,
                "Importe", importe,
                "Fecha_Deposito", fecha,
                "Ficha", urlficha,
                "Comentario_Cliente", comentario);
        }

        public static Solicitud EnviarComentario(string app, string comentario)
        {
            return Solicitar("ENVCOMENT", "AppId", app, "Comentario", comentario);
        }

        public static Solicitud ObtenerUltmosDepositos()
        {
            return Solicitar("CONSOLAPP");
        }

        public static Solicitud Traspaso(string destino, string importe)
        {
            return Solicitar("ACCTRAS", "Destino", destino, "Importe", importe);
        }

        /// <summary>
        /// Must run before ObtenerElementosMenu, or that call sends an empty IdAplicacion and a
        /// resolution of 0.
        /// </summary>
        public static void InicializarParametros(string rutaCache, string idAplicacion, int resHorizontal)
        {
            RutaCache = rutaCache;
            IdAplicacion = idAplicacion;
            ResHorizontal = resHorizontal;
        }

        /// <summary>
        /// Returns at once with only the delegates set; the Sesion fields are filled inside
        /// Proceso. A non-null firmaGuardada replaces the signature derived from user and password,
        /// and contrasena then goes unused. actualizarElementos adds a cache load after the HTTP
        /// call and an element update before the result is delivered.
        /// </summary>
        public static Sesion IniciarSesion(string usuario, string contrasena, string servidor, string idAplicacion, bool actualizarElementos = false, byte[] firmaGuardada = null)
        {
            Sesion sesion = new Sesion();
            // Lowercasing makes the same user typed in any case produce the same signature and
            // stored Usuario.
            usuario = usuario.ToLower();
            string resultadoString = "";
            HttpStatusCode statusCode = HttpStatusCode.NotFound;

            sesion.Proceso = new ThreadStart(() =>
            {
                byte[] firma = firmaGuardada ?? Seguridad.GenerarFirma1(usuario, contrasena);
                // Starting counter for this session; Solicitar and SubirArchivo post-increment it
                // on each call.
                int cst = Seguridad.GenerarCst();
                string firmaSolicitud = Seguridad.GenerarFirma2(firma, cst);
                Auth auth = new Auth(usuario, firmaSolicitud, cst, idAplicacion);
                // The Sesion fields are set only here, so requests started before this Proceso
                // runs would find them empty.
                sesion.Usuario = usuario;
                sesion.Firma = firma;
                sesion.Cst = cst;
                sesion.Servidor = servidor;
                sesion.IdAplicacion = idAplicacion;
                string json = auth.ObtenerJsonString();

                Uri uri;
                try
                {
                    // The JSON goes through EscapeDataString so that characters like &, = and
                    // quotes cannot break the query string. For example, {"a":1} becomes
                    // %7B%22a%22%3A1%7D, while the server part keeps its slashes and colon.
                    uri = new Uri(Uri.EscapeUriString(servidor + "/ZaltarexServiceJS/js/Sesion?s=") + Uri.EscapeDataString(json));
                }
                catch (Exception ex)
                {
                    // Delivers the error at once and returns, and ProcesoFinalizado then sees
                    // RespuestaEntregada and adds nothing.
                    sesion.EntregarResultado(Respuesta.GenerarError("La Url del servidor es incorrecta"));
                    Console.WriteLine(ex.ToString());
                    return;
                }

                HttpWebRequest request;
                try
                {
                    request = (HttpWebRequest)WebRequest.Create(uri);
                }
                catch (Exception ex)
                {
                    sesion.EntregarResultado(Respuesta.GenerarError("No se pudo generar la petición"));
                    Console.WriteLine(ex.ToString());
                    return;
                }

                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                resultadoString = reader.ReadToEnd();
                // statusCode is captured only after the body is read, and ProcesoFinalizado
                // chooses success or error from it.
                statusCode = response.StatusCode;
                stream.Close();
                reader.Close();
                response.Close();

                // Runs on the same thread as the login call, after the response is read.
                if (actualizarElementos)
                {
                    Elemento.CargarCache();
                }
            });

            // Returns either null or a follow-up Solicitud. With actualizarElementos, the login
            // result is held back and delivered only from the follow-up's ProcesoFinalizado, after
            // Elemento.ActualizarElementos has run.
            sesion.ProcesoFinalizado = new EjecutarSolicitud(() =>
            {
                // Guards against a second result when Proceso already delivered a URL or request
                // error.
                if (sesion.RespuestaEntregada)
                {
                    return null;
                }

                if (statusCode == HttpStatusCode.OK)
                {
                    try
                    {
                        if (actualizarElementos)
                        {
                            Solicitud actualizacion = new Solicitud();
                            actualizacion.Proceso = new ThreadStart(Elemento.ActualizarElementos);
                            actualizacion.ProcesoFinalizado = new EjecutarSolicitud(() =>
                            {
                                sesion.EntregarResultado(new Respuesta(resultadoString));
                                return null;
                            });
                            return actualizacion;
                        }
                        sesion.EntregarResultado(new Respuesta(resultadoString));
                    }
                    catch (Exception ex)
                    {
                        // Any exception while building the Respuesta from the body, or while
                        // delivering it, is reported as an invalid server result.
                        sesion.EntregarResultado(Respuesta.GenerarError("El servidor ha entregado un resultado invalido"));
                        Console.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    // Every status other than OK, including the initial NotFound left when no
                    // response was read, becomes this generic error.
                    sesion.EntregarResultado(Respuesta.GenerarError("El servidor no ha podido procesar la petición"));
                }
                return null;
            });

            // Assigned before any network work, so later Solicitar calls use this Sesion whether
            // or not the login succeeds.
            SesionActual = sesion;
            return sesion;
        }

        /// <summary>
        /// Every named wrapper ends here. clave selects the service operation, and parametros goes
        /// unchanged to JSon.Solicitud. Result text and status pass from Proceso to
        /// ProcesoFinalizado through the captured locals.
        /// </summary>
        public static Solicitud Solicitar(string clave, params string[] parametros)
        {
            Solicitud sol = new Solicitud();
            string resultadoString = "";
            HttpStatusCode statusCode = HttpStatusCode.NotFound;

            sol.Proceso = new ThreadStart(() =>
            {
                // Post-increment: with Cst at 100, this call signs with 100 and the next one gets
                // 101.
                int cst = SesionActual.Cst++;
                // The request carries a value derived from the stored signature bytes and this
                // counter, not the stored bytes themselves.
                string firma = Seguridad.GenerarFirma2(SesionActual.Firma, cst);
                Auth auth = new Auth(SesionActual.Usuario, firma, cst, SesionActual.IdAplicacion);
                JSon.Solicitud solicitud = new JSon.Solicitud(auth, clave, parametros);
                string json = solicitud.ObtenerJsonString();

                Uri uri;
                try
                {
                    // Same escaping as the login URL, but aimed at the Solicitar endpoint and
                    // built from the session's server.
                    uri = new Uri(Uri.EscapeUriString(SesionActual.Servidor + "/ZaltarexServiceJS/js/Solicitar?s=") + Uri.EscapeDataString(json));
                }
                catch (Exception ex)
                {
                    sol.EntregarResultado(Respuesta.GenerarError("La Url del servidor es incorrecta"));
                    Console.WriteLine(ex.ToString());
                    return;
                }

                HttpWebRequest request;
                try
                {
                    request = (HttpWebRequest)WebRequest.Create(uri);
                }
                catch (Exception ex)
                {
                    sol.EntregarResultado(Respuesta.GenerarError("No se pudo generar la petición"));
                    Console.WriteLine(ex.ToString());
                    return;
                }

                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                resultadoString = reader.ReadToEnd();
                statusCode = response.StatusCode;
                stream.Close();
                reader.Close();
            });

            sol.ProcesoFinalizado = new EjecutarSolicitud(() =>
            {
                // Set when Proceso already reported a URL or request error; skipping avoids
                // delivering twice.
                if (sol.RespuestaEntregada)
                {
                    return null;
                }

                // Only an OK status is parsed; anything else becomes the generic processing error.
                if (statusCode == HttpStatusCode.OK)
                {
                    try
                    {
                        sol.EntregarResultado(new Respuesta(resultadoString));
                    }
                    catch (Exception ex)
                    {
                        sol.EntregarResultado(Respuesta.GenerarError("El servidor ha entregado un resultado invalido"));
                        Console.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    sol.EntregarResultado(Respuesta.GenerarError("El servidor no ha podido procesar la petición"));
                }
                return null;
            });

            return sol;
        }

        /// <summary>
        /// Puts the file name in the signed JSON, with a single empty parameter, and sends the
        /// file's bytes as a text/plain POST body. Path.GetFileName drops folders, so
        /// "/data/x/foto.jpg" is sent as "foto.jpg".
        /// </summary>
        public static Solicitud SubirArchivo(string ruta)
        {
            Solicitud sol = new Solicitud();
            string resultadoString = "";
            HttpStatusCode statusCode = HttpStatusCode.NotFound;

            sol.Proceso = new ThreadStart(() =>
            {
                // Shares the session counter with Solicitar, so uploads and ordinary requests draw
                // from one sequence.
                int cst = SesionActual.Cst++;
                string firma = Seguridad.GenerarFirma2(SesionActual.Firma, cst);
                Auth auth = new Auth(SesionActual.Usuario, firma, cst, SesionActual.IdAplicacion);
                JSon.Solicitud solicitud = new JSon.Solicitud(auth, Path.GetFileName(ruta), new string[] { string.Empty });
                string json = solicitud.ObtenerJsonString();

                Uri uri;
                try
                {
                    uri = new Uri(Uri.EscapeUriString(SesionActual.Servidor + "/ZaltarexServiceJS/js/Subir?s=") + Uri.EscapeDataString(json));
                }
                catch (Exception ex)
                {
                    sol.EntregarResultado(Respuesta.GenerarError("La Url del servidor es incorrecta"));
                    Console.WriteLine(ex.ToString());
                    return;
                }

                HttpWebRequest request;
                try
                {
                    request = (HttpWebRequest)WebRequest.Create(uri);
                    using FileStream archivo = File.Open(ruta, FileMode.Open, FileAccess.ReadWrite);
                    // The whole file is buffered in memory so its exact length is known before
                    // sending.
                    MemoryStream contenido = new MemoryStream();
                    archivo.CopyTo(contenido);
                    request.Method = "POST";
                    request.ContentType = "text/plain";
                    // HttpWebRequest needs ContentLength before GetRequestStream; setting it after
                    // the stream is opened would fail.
                    request.ContentLength = contenido.ToArray().Length;
                    Stream requestStream = request.GetRequestStream();
                    requestStream.Write(contenido.ToArray(), 0, contenido.ToArray().Length);
                    requestStream.Close();
                }
                catch (Exception ex)
                {
                    sol.EntregarResultado(Respuesta.GenerarError("No se pudo generar la petición"));
                    Console.WriteLine(ex.ToString());
                    return;
                }

                using HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                StreamReader reader = new StreamReader(stream, Encoding.UTF8);
                resultadoString = reader.ReadToEnd();
                statusCode = response.StatusCode;
                stream.Close();
                reader.Close();
            });

            // Same completion logic as Solicitar: skip if an error was already delivered,
            // otherwise parse on OK or report failure.
            sol.ProcesoFinalizado = new EjecutarSolicitud(() =>
            {
                if (sol.RespuestaEntregada)
                {
                    return null;
                }

                if (statusCode == HttpStatusCode.OK)
                {
                    try
                    {
                        sol.EntregarResultado(new Respuesta(resultadoString));
                    }
                    catch (Exception ex)
                    {
                        sol.EntregarResultado(Respuesta.GenerarError("El servidor ha entregado un resultado invalido"));
                        Console.WriteLine(ex.ToString());
                    }
                }
                else
                {
                    sol.EntregarResultado(Respuesta.GenerarError("El servidor no ha podido procesar la petición"));
                }
                return null;
            });

            return sol;
        }

        public static Solicitud Obtener_Usuarios_Rol(int rol)
        {
            // Invariant culture keeps the number free of locale-specific formatting.
            return Solicitar("Obtener_Usuarios_Rol", "Rol", rol.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads the static IdAplicacion and ResHorizontal set by InicializarParametros. Invariant
        /// culture makes a version of 1.5m go out as "1.5" even where the device locale uses a
        /// decimal comma.
        /// </summary>
        public static Solicitud ObtenerElementosMenu(decimal noVersion)
        {
            return Solicitar("ObtenerElementosMenu",
                "Aplicacion", IdAplicacion.ToString(CultureInfo.InvariantCulture),
                "Version", noVersion.ToString(CultureInfo.InvariantCulture),
                "ResolucionHorizontal", ResHorizontal.ToString(CultureInfo.InvariantCulture));
        }
    }
}
