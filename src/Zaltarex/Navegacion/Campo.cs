/*
 * Describes a field with an id, type, name, label, default value, visibility, an Elemento number
 * and a data source. It is built either from a Registro row, looking cells up by column name and
 * converting their text, or from a JSON object. ObtenerJsonValue writes the same eight keys that
 * the JSON constructor reads, so a Campo survives a round trip through CacheElementos.
 */
using System;
using System.Collections.Generic;
using System.Json;

namespace Zaltarex.Navegacion
{
    public class Campo
    {
        public int Elemento;

        public Campo(Zaltarex.JSon.Registro reg)
        {
            // Cells arrive as strings; Convert.ToInt32 and Convert.ToBoolean throw on text they
            // cannot read, and a missing column throws from the table's name lookup. Visible needs
            // text such as "True" or "False", so "1" fails.
            Id = Convert.ToInt32(reg["Id"]);
            Tipo = Convert.ToInt32(reg["Tipo"]);
            Nombre = reg["Nombre"];
            Etiqueta = reg["Etiqueta"];
            ValorPredeterminado = reg["ValorPredeterminado"];
            Visible = Convert.ToBoolean(reg["Visible"]);
            Elemento = Convert.ToInt32(reg["Elemento"]);
            OrigenDatos = reg["OrigenDatos"];
        }

        public Campo(JsonValue js)
        {
            // Each value must have the JSON type that its explicit cast expects.
            Id = (int)js["Id"];
            Tipo = (int)js["Tipo"];
            Nombre = (string)js["Nombre"];
            Etiqueta = (string)js["Etiqueta"];
            ValorPredeterminado = (string)js["ValorPredeterminado"];
            Visible = (bool)js["Visible"];
            Elemento = (int)js["Elemento"];
            OrigenDatos = (string)js["OrigenDatos"];
        }
        public JsonValue ObtenerJsonValue()
        {
            return new JsonObject
            (
                new KeyValuePair<string, JsonValue>("Id", Id),
                new KeyValuePair<string, JsonValue>("Tipo", Tipo),
                new KeyValuePair<string, JsonValue>("Nombre", Nombre),
                new KeyValuePair<string, JsonValue>("Etiqueta", Etiqueta),
                new KeyValuePair<string, JsonValue>("ValorPredeterminado", ValorPredeterminado),
                new KeyValuePair<string, JsonValue>("Visible", Visible),
                new KeyValuePair<string, JsonValue>("Elemento", Elemento),
                new KeyValuePair<string, JsonValue>("OrigenDatos", OrigenDatos)
            );
        }

        public int Id
        {
            get;
            set;
        }

        public int Tipo
        {
            get;
            set;
        }

        public string Nombre
        {
            get;
            set;
        }

        public string Etiqueta
        {
            get;
            set;
        }

        public string ValorPredeterminado
        {
            get;
            set;
        }

        public bool Visible
        {
            get;
            set;
        }

        public string OrigenDatos
        {
            get;
            set;
        }
    }
}
