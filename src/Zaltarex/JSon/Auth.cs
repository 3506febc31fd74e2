/*
 * Holds login data and turns it into the JSON object that each Solicitud embeds under "aut".
 */
using System.Collections.Generic;
using System.Json;

namespace Zaltarex.JSon
{
    public class Auth
    {
        public string Usuario; public string Pass; public int Cst; public string Proxy;

        public Auth(string usuario, string pass, int cst, string proxy)
        {
            Usuario = usuario;
            Pass = pass;
            Cst = cst;
            Proxy = proxy;
        }

        public string ObtenerJsonString()
        {
            return ObtenerJSonObject().ToString();
        }
        public JsonObject ObtenerJSonObject()
        {
            // Cst is written under the key "ts"; the other three fields use their own names in
            // lower case.
            return new JsonObject
            (
                new KeyValuePair<string, JsonValue>("usuario", Usuario),
                new KeyValuePair<string, JsonValue>("pass", Pass),
                new KeyValuePair<string, JsonValue>("ts", Cst),
                new KeyValuePair<string, JsonValue>("proxy", Proxy)
            );
        }
    }
}
