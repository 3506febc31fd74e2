/*
 * Parses a server reply into status flags, a message, a single value and zero or more Tabla
 * results, or builds an empty failed reply.
 */
using System.Collections.Generic;
using System.Json;

namespace Zaltarex.JSon
{
    public class Respuesta
    {
        public bool Exitoso;
        public bool Sesion;
        public string Mensaje;
        public string Dato;
        public List<Tabla> Resultados;
        public Dictionary<string, string> Datos;

        public static Respuesta GenerarError(string error)
        {
            // An error reply keeps Exitoso false from the parameterless constructor and carries
            // only the message.
            return new Respuesta()
            {
                Mensaje = error
            };
        }

        public Respuesta()
        {
            this.Exitoso = false;
            Sesion = false;
            Mensaje = "";
            Dato = "";
            Datos = new Dictionary<string, string>();
            this.Resultados = new List<Tabla>();
        }
        /// <summary>
        /// On this path Datos is left null, unlike in the parameterless constructor.
        /// </summary>
        public Respuesta(string jsonString)
        {
            JsonValue json = JsonValue.Parse(jsonString);
            Resultados = new List<Tabla>();


            // A null parse result leaves both flags false and the strings null, with an empty
            // Resultados.
            if (json == null)
                return;

            // Recuperar el estado de la respuesta:
            this.Exitoso = (bool)json["exitoso"];
            this.Sesion = (bool)json["sesion"];
            this.Mensaje = (string)json["mensaje"];
            this.Dato = (string)json["dato"];

            // Obtenemos las tablas de resultados:
            JsonValue tablas = json["resultados"];
            // Each entry of "resultados" becomes one Tabla; a null value yields none.
            for (int i = 0; tablas != null && i < tablas.Count; i++)
                Resultados.Add(new Tabla(tablas[i]));
        }
    }
}
