// Stand-in for the System.Json library (no registry serves it here): JsonValue, JsonObject, JsonArray and
// JsonPrimitive with just the members that CalreTor calls; parsing and writing are handed on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace System.Json
{
    public abstract class JsonValue : IEnumerable
    {
        public virtual int Count => throw new InvalidOperationException();

        public virtual JsonValue this[int index] => throw new InvalidOperationException();

        public virtual JsonValue this[string key] => throw new InvalidOperationException();

        public virtual bool ContainsKey(string key) => throw new InvalidOperationException();

        public static JsonValue Parse(string jsonString)
        {
            using var documento = JsonDocument.Parse(jsonString);
            return Convertir(documento.RootElement);
        }

        static JsonValue Convertir(JsonElement elemento)
        {
            switch (elemento.ValueKind)
            {
                case JsonValueKind.Object:
                    return new JsonObject(elemento.EnumerateObject().Select(p => new KeyValuePair<string, JsonValue>(p.Name, Convertir(p.Value))).ToArray());
                case JsonValueKind.Array:
                    return new JsonArray(elemento.EnumerateArray().Select(Convertir));
                case JsonValueKind.String:
                    return new JsonPrimitive(elemento.GetString());
                case JsonValueKind.Number:
                    return new JsonPrimitive(elemento.GetDecimal());
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return new JsonPrimitive(elemento.GetBoolean());
                default:
                    return null;
            }
        }

        internal abstract void Escribir(Utf8JsonWriter escritor);

        internal static void Escribir(Utf8JsonWriter escritor, JsonValue valor)
        {
            if (valor == null)
                escritor.WriteNullValue();
            else
                valor.Escribir(escritor);
        }

        public override string ToString()
        {
            var memoria = new MemoryStream();
            using (var escritor = new Utf8JsonWriter(memoria, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                Escribir(escritor);
            return Encoding.UTF8.GetString(memoria.ToArray());
        }

        IEnumerator IEnumerable.GetEnumerator() => throw new InvalidOperationException();

        public static implicit operator JsonValue(string valor) => new JsonPrimitive(valor);
        public static implicit operator JsonValue(int valor) => new JsonPrimitive(valor);
        public static implicit operator JsonValue(bool valor) => new JsonPrimitive(valor);
        public static implicit operator JsonValue(decimal valor) => new JsonPrimitive(valor);

        public static explicit operator string(JsonValue valor) => valor == null ? null : Convert.ToString(((JsonPrimitive)valor).Valor, CultureInfo.InvariantCulture);
        public static explicit operator int(JsonValue valor) => Convert.ToInt32(((JsonPrimitive)valor).Valor, CultureInfo.InvariantCulture);
        public static explicit operator bool(JsonValue valor) => Convert.ToBoolean(((JsonPrimitive)valor).Valor, CultureInfo.InvariantCulture);
        public static explicit operator decimal(JsonValue valor) => Convert.ToDecimal(((JsonPrimitive)valor).Valor, CultureInfo.InvariantCulture);
    }

    public class JsonPrimitive : JsonValue
    {
        internal readonly object Valor;

        public JsonPrimitive(string valor) { Valor = valor; }
        public JsonPrimitive(int valor) { Valor = valor; }
        public JsonPrimitive(bool valor) { Valor = valor; }
        public JsonPrimitive(decimal valor) { Valor = valor; }

        internal override void Escribir(Utf8JsonWriter escritor)
        {
            switch (Valor)
            {
                case string texto: escritor.WriteStringValue(texto); break;
                case bool logico: escritor.WriteBooleanValue(logico); break;
                case int entero: escritor.WriteNumberValue(entero); break;
                case decimal numero: escritor.WriteNumberValue(numero); break;
                default: escritor.WriteNullValue(); break;
            }
        }
    }

    public class JsonObject : JsonValue, IEnumerable<KeyValuePair<string, JsonValue>>
    {
        readonly List<KeyValuePair<string, JsonValue>> _pares = new List<KeyValuePair<string, JsonValue>>();

        public JsonObject(params KeyValuePair<string, JsonValue>[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public override int Count => _pares.Count;

        /// <summary>
        /// A missing key throws InvalidOperationException here from First, whereas System.Json's
        /// dictionary lookup throws KeyNotFoundException.
        /// </summary>
        public override JsonValue this[string key] => _pares.First(p => p.Key == key).Value;

        public override bool ContainsKey(string key) => _pares.Any(p => p.Key == key);

        public void Add(KeyValuePair<string, JsonValue> item)
        {
            // A repeated key replaces the earlier pair in this stub, whereas System.Json's
            // JsonObject.Add throws ArgumentException for a key it already holds.
            _pares.RemoveAll(p => p.Key == item.Key);
            _pares.Add(item);
        }

        internal override void Escribir(Utf8JsonWriter escritor)
        {
            escritor.WriteStartObject();
            foreach (var par in _pares)
            {
                escritor.WritePropertyName(par.Key);
                Escribir(escritor, par.Value);
            }
            escritor.WriteEndObject();
        }

        public IEnumerator<KeyValuePair<string, JsonValue>> GetEnumerator() => _pares.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class JsonArray : JsonValue, IEnumerable<JsonValue>
    {
        readonly List<JsonValue> _elementos;

        public JsonArray(IEnumerable<JsonValue> items)
        {
            _elementos = items.ToList();
        }

        public override int Count => _elementos.Count;

        public override JsonValue this[int index] => _elementos[index];

        internal override void Escribir(Utf8JsonWriter escritor)
        {
            escritor.WriteStartArray();
            foreach (var elemento in _elementos)
                Escribir(escritor, elemento);
            escritor.WriteEndArray();
        }

        public IEnumerator<JsonValue> GetEnumerator() => _elementos.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
