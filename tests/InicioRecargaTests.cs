/*
 * UI tests of the start dashboard and the top-up screen, driven through Prueba against its local
 * service. They check that the dashboard shows the balance, today's top-up count and the notices,
 * and that a confirmed top-up lowers the balance and raises that count. They also check that a
 * single-brand account sees the screen's own field checks and the service's refusal for lack of
 * balance.
 */
using Xunit;

namespace CalreTor.Tests
{
    public class InicioRecargaTests
    {
        [Fact]
        public void InicioMuestraLaInformacionYLosAvisosDelServicio()
        {
            using var prueba = new Prueba();

            var pantalla = prueba.Entrar();

            Assert.Contains("[0] lblConcepto=\"Saldo disponible\" lblValor=\"$1,500.00\"", pantalla);
            // The count covers the user's Recarga movements dated today, so it is 0 before any
            // sale in this run.
            Assert.Contains("[1] lblConcepto=\"Recargas del día\" lblValor=\"0\"", pantalla);
            Assert.Contains("dashboardGrupoAvisos", pantalla);
            Assert.Contains("lblAviso=\"Mantenimiento del servicio", pantalla);

            // Avisos is the same notices array that the dashboard request reads each time, so
            // clearing it removes every notice from the next refresh.
            prueba.Servicio.Avisos.Clear();
            Assert.DoesNotContain("lblAviso", prueba.Hacer("tocar botonActualizar"));
        }

        [Fact]
        public void RecargaConMarcaMontoYNumeroConfirmadoVendeYElSaldoBaja()
        {
            using var prueba = new Prueba();
            prueba.Entrar();
            Assert.Contains("botonSeleccionarMarca \"Movistar\" {boton_movistar}", prueba.Hacer("tocar boton_menu", "elegir menu 1", "tocar botonSeleccionarMarca", "elegir 1"));
            // The amounts come from OBTPRODRECARGAMATIC, which lists only the products of the
            // user's brands, with the amount in its Multiplicador column.
            Assert.Contains("[1] 50", prueba.Hacer("tocar botonSeleccionarMonto"));

            var confirmar = prueba.Hacer("elegir 1", "escribir textoNumero 5551234567", "escribir textoNumeroConfirmar 5551234567", "tocar botonRecargar");
            Assert.Contains("contenido_titulo \"Confirmar datos\"", confirmar);
            // The phone format and the brand background come from the app, while the service
            // requires exactly ten digits.
            Assert.Contains("lblConcepto=\"Número\" lblValor=\"(555)123-45-67\" {bg_item_confirmar_recarga_movistar}", confirmar);
            Assert.Contains("lblConcepto=\"Monto\" lblValor=\"$50.00\"", confirmar);
            Assert.Contains("Recarga de $50.00 al 5551234567 realizada", prueba.Hacer("tocar botonConfirmar"));
            Assert.Contains("contenido_titulo \"Recarga\"", prueba.Hacer("aceptar"));

            // VENTA charges the product amount times cantidad and records the sale with the
            // current time, so the dashboard shows $1,500.00 − $50.00 = $1,450.00 and one top-up
            // today.
            var inicio = prueba.Hacer("tocar boton_menu", "elegir menu 0", "tocar botonActualizar");
            Assert.Contains("lblValor=\"$1,450.00\"", inicio);
            Assert.Contains("lblConcepto=\"Recargas del día\" lblValor=\"1\"", inicio);
        }

        [Fact]
        public void RecargaDeUnaSolaMarcaValidaCadaCampoYMuestraElRechazoDelServicio()
        {
            using var prueba = new Prueba();
            prueba.Entrar("abarrotes", "clave2");

            var recarga = prueba.Hacer("tocar boton_menu", "elegir menu 1");
            // This account has a single brand, so no brand selector is shown.
            Assert.DoesNotContain("botonSeleccionarMarca", recarga);
            Assert.Contains("Para continuar seleccione un monto", prueba.Hacer("tocar botonRecargar"));
            Assert.Contains("[2] 100", prueba.Hacer("aceptar", "tocar botonSeleccionarMonto"));
            // These checks are the screen's own, since the service words a bad number differently,
            // so no request is sent for them.
            Assert.Contains("Para continuar el número no puede estar vacío", prueba.Hacer("elegir 1", "tocar botonRecargar"));
            Assert.Contains("El numero debe contener 10 digitos", prueba.Hacer("aceptar", "escribir textoNumero 555", "tocar botonRecargar"));
            Assert.Contains("El numero confirmado no coincide", prueba.Hacer("aceptar", "escribir textoNumero 5550001111", "escribir textoNumeroConfirmar 5550001112", "tocar botonRecargar"));

            var confirmar = prueba.Hacer("aceptar", "escribir textoNumeroConfirmar 5550001111", "tocar botonRecargar");
            Assert.Contains("lblValor=\"(555)000-11-11\" {bg_item_confirmar_recarga}", confirmar);
            // VENTA returns this refusal before it deducts anything, leaving the balance and the
            // movements unchanged.
            Assert.Contains("Saldo insuficiente para realizar la recarga", prueba.Hacer("tocar botonConfirmar"));
        }
    }
}
