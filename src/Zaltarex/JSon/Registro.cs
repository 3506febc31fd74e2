/*
 * Holds one row of a Tabla as a list of strings that can be read by column name through the
 * table's name-to-index map.
 */
using System.Collections.Generic;

namespace Zaltarex.JSon
{
    public class Registro : List<string>
    {
        public Tabla Tabla;

        public Registro(Tabla tabla) : base()
        {
            this.Tabla = tabla;
        }

        public string this[string index]
        {
            get
            {
                return base[this.Tabla.KeyColumnas[index]];
            }
        }
    }
}
