/*
 * Unit tests for the JSON request and response types and the signature helpers, run directly
 * without the simulated phone or its screens.
 */
using Xunit;
using Zaltarex;
using Zaltarex.JSon;

namespace CalreTor.Tests
{
    public class ZaltarexJSonTests
    {
        [Fact]
        public void RespuestaLeeSusTablasYCadaRegistroPorNombreDeColumna()
        {
            // Each table in resultados has a name n, column names col and rows reg; a row is read
            // by index and then by column name.
            var r = new Respuesta("{\"exitoso\":true,\"sesion\":true,\"mensaje\":\"ok\",\"dato\":\"7\",\"resultados\":[" +
                "{\"n\":\"Dash\",\"col\":[\"Concepto\",\"Valor\"],\"reg\":[[\"Saldo\",\"$10.00\"],[\"Recargas\",\"2\"]]}," +
                "{\"n\":\"Avisos\",\"col\":[\"Aviso\"],\"reg\":[[\"Hola\"]]}]}");

            Assert.True(r.Exitoso && r.Sesion);
            Assert.Equal(("ok", "7"), (r.Mensaje, r.Dato));
            Assert.Equal(2, r.Resultados.Count);
            Assert.Equal(new[] { "Concepto", "Valor" }, r.Resultados[0].Columnas);
            Assert.Equal("2", r.Resultados[0][1]["Valor"]);
            Assert.Equal("Hola", r.Resultados[1][0]["Aviso"]);
        }

        [Fact]
        public void SolicitudConParametrosImparesDaAlUltimoNombreUnValorVacio()
        {
            // Arguments after the key "VENTA" are name/value pairs. With an odd count, the
            // trailing name gets an empty value. The third Auth argument is serialised as aut.ts.
            var solicitud = new Zaltarex.JSon.Solicitud(new Auth("tienda", "abc", 5, "CalreTor"), "VENTA", "destino", "5551234567", "producto");

            Assert.Equal("5551234567", solicitud.Parametros["destino"]);
            Assert.Equal("", solicitud.Parametros["producto"]);
            var json = System.Json.JsonValue.Parse(solicitud.ObtenerJsonString());
            Assert.Equal("VENTA", (string)json["clave"]);
            Assert.Equal(5, (int)json["aut"]["ts"]);
            Assert.Equal("producto", (string)json["par"][1]["n"]);
        }

        [Fact]
        public void SeguridadFirmaConSha1DelUsuarioEnMayusculasYElTs()
        {
            var firma1 = Seguridad.GenerarFirma1("tienda", "clave1");

            // GenerarFirma1 takes user and password and returns bytes, which need
            // ByteArrayToString to compare. GenerarFirma2 takes those bytes plus a numeric ts and
            // returns the string directly.
            Assert.Equal("e639285cbbb05d3ef6cdb0f452cb100c819b1dea", Seguridad.ByteArrayToString(firma1));
            Assert.Equal("c51a6e500acb5901744593d3e52c9d6dd2c9acc2", Seguridad.GenerarFirma2(firma1, 123456789));
        }
    }
}
