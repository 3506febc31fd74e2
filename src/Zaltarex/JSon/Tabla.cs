/*
 * Builds a result table from a JSON object holding the name "n", the column names "col" and the
 * rows "reg", where each row is an array of strings.
 */
using System.Collections.Generic;
using System.Json;

namespace Zaltarex.JSon
{
    public class Tabla : List<Registro>
    {
        public string Nombre;
        public List<string> Columnas;

        internal Dictionary<string, int> KeyColumnas;

        public Tabla(JsonValue jsTabla) : base()
        {
            Nombre = (string)jsTabla["n"];
            JsonValue columnas = jsTabla["col"];
            JsonValue registros = jsTabla["reg"];

            Columnas = new List<string>();
            KeyColumnas = new Dictionary<string, int>();
            for (int i = 0; columnas != null && i < columnas.Count; i++)
            {
                Columnas.Add((string)columnas[i]);
                // KeyColumnas maps each column name to its position for Registro's name indexer; a
                // duplicate column name throws.
                KeyColumnas.Add((string)columnas[i], i);
            }

            for (int i = 0; registros != null && i < registros.Count; i++)
            {
                JsonValue item = registros[i];
                // Each row keeps a reference to this table to resolve names, and its cells keep
                // their JSON order, matched to column names by position.
                Registro registro = new Registro(this);
                for (int j = 0; item != null && j < item.Count; j++)
                {
                    registro.Add((string)item[j]);

                }
                this.Add(registro);
            }

        }
    }
}
