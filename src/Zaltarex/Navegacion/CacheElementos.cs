/*
 * Stores a list of Elemento items as a JSON array in a per-user file inside a given folder; the
 * file name is Api.SesionActual.Usuario followed by "-Elementos.zaltarex". Guardar writes the
 * whole list. Cargar reads it back and falls back to an empty list when reading or parsing fails.
 */
using System;
using System.Json;
using System.Collections.Generic;
using System.Linq;

namespace Zaltarex.Navegacion
{
    public class CacheElementos : List<Elemento>
    {
        public CacheElementos()
            : base()
        {
        }

        public CacheElementos(string jSonString)
            : base()
        {
            // The text must be a JSON array; any other JSON value makes the cast throw.
            JsonArray array = (JsonArray)JsonValue.Parse(jSonString);
            if (array != null)
                foreach (JsonValue item in array)
                    this.Add(new Elemento(item));
        }

        public void Guardar(string ruta)
        {
            // Creating the folder first keeps WriteAllText from failing on a missing directory.
            if (!System.IO.Directory.Exists(ruta))
                System.IO.Directory.CreateDirectory(ruta);

            string archivoCache = System.IO.Path.Combine(ruta, Api.SesionActual.Usuario + "-Elementos.zaltarex");

            System.IO.File.WriteAllText(archivoCache, ObtenerJSonString());
        }

        private string ObtenerJSonString()
        {
            var array = new JsonArray(this.Select(item => item.ObtenerJsonValue()));
            return array.ToString();
        }

        public static CacheElementos Cargar(string ruta)
        {
            try
            {
                if (!System.IO.Directory.Exists(ruta))
                    System.IO.Directory.CreateDirectory(ruta);

                string archivoCache = System.IO.Path.Combine(ruta, Api.SesionActual.Usuario + "-Elementos.zaltarex");

                var jsonString = System.IO.File.ReadAllText(archivoCache);

                return new CacheElementos(jsonString);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return new CacheElementos();
            }
        }
    }
}
