/*
 * Checks the five report screens reached from the menu's second item: latest movements, movements
 * by day and type, movements by phone number, day balance and latest deposits. Four tests start
 * from EnReportes. Three of them first assert the dialog shown when a required field is empty,
 * then accept it and fill the field before reading the listed rows.
 */
using Xunit;

namespace CalreTor.Tests
{
    public class ReportesTests
    {
        /// <summary>
        /// Returns a logged-in harness already showing Reportes without disposing it, so the caller
        /// owns it through using var.
        /// </summary>
        static Prueba EnReportes()
        {
            var prueba = new Prueba();
            prueba.Entrar();
            prueba.Hacer("tocar boton_menu", "elegir menu 2");
            return prueba;
        }

        [Fact]
        public void UltimosMovimientosMuestraLaVentaRecienHechaConElFondoDeSuMarca()
        {
            using var prueba = new Prueba();
            prueba.Entrar();
            // Completes a recarga to a new number: it picks the first brand and the first amount,
            // enters the number twice, confirms, and accepts the result so the movements list gets
            // a fresh entry.
            prueba.Hacer("tocar boton_menu", "elegir menu 1", "tocar botonSeleccionarMarca", "elegir 0", "tocar botonSeleccionarMonto", "elegir 0",
                "escribir textoNumero 5559990000", "escribir textoNumeroConfirmar 5559990000", "tocar botonRecargar", "tocar botonConfirmar", "aceptar");

            var pantalla = prueba.Hacer("tocar boton_menu", "elegir menu 2", "tocar boton_movimiento");

            Assert.Contains("contenido_titulo \"Ultimos movimientos\"", pantalla);
            // The new recarga is row 0, ahead of older records the test did not create. Its row
            // has the azul background selector while the older recarga has verde, so the
            // background is chosen per record.
            Assert.Contains("[0] textoTipo=\"Recarga\" textoEstado=\"Exitosa\" textoTransaccion=\"5559990000\" textoImporte=\"$20.00\"", pantalla);
            Assert.Contains("textoFolio=\"Folio: 100006\" {selector_item_movimientos_azul}", pantalla);
            Assert.Contains("textoTransaccion=\"5559876543\" textoImporte=\"$20.00\" textoFecha=\"Fecha: 01/12/2026 12:40\" textoFolio=\"Folio: 100004\" {selector_item_movimientos_verde}", pantalla);
            Assert.Contains("textoTipo=\"Compra\"", pantalla);
        }

        [Fact]
        public void MovimientosDelDiaPideLaFechaYFiltraPorFechaYTipo()
        {
            using var prueba = EnReportes();

            Assert.Contains("Debe seleccionar una fecha", prueba.Hacer("tocar boton_seleccion", "tocar BotonMostrar"));
            // The type list shows Compras at index 2; picking index 1 below leaves only Recarga
            // rows in the result.
            Assert.Contains("[2] Compras", prueba.Hacer("aceptar", "tocar BotonTipo"));
            var pantalla = prueba.Hacer("elegir 1", "tocar BotonFecha", "fecha 2026-12-01", "aceptar", "tocar BotonMostrar");

            Assert.Contains("contenido_titulo \"Movimientos dia\"", pantalla);
            Assert.Contains("[0] textoTipo=\"Recarga\" textoEstado=\"Exitosa\" textoTransaccion=\"5559876543\"", pantalla);
            Assert.Contains("[1] textoTipo=\"Recarga\" textoEstado=\"Exitosa\" textoTransaccion=\"5551234567\"", pantalla);
            Assert.DoesNotContain("textoTipo=\"Compra\"", pantalla);
        }

        [Fact]
        public void MovimientosPorTelefonoPideElNumeroYMuestraSoloLosSuyos()
        {
            using var prueba = EnReportes();

            Assert.Contains("Debe ingresar un telefono a buscar", prueba.Hacer("tocar boton_buscar", "tocar BotonMostrar"));
            // A number with no movements gets a dialog instead of an empty list, and it must be
            // accepted before the next search.
            Assert.Contains("No encontramos movimientos para mostrar", prueba.Hacer("aceptar", "escribir TextoTelefono 5550000000", "tocar BotonMostrar"));
            var pantalla = prueba.Hacer("aceptar", "escribir TextoTelefono 5551234567", "tocar BotonMostrar");

            Assert.Contains("contenido_titulo \"Movimientos telefono\"", pantalla);
            Assert.Contains("[0] textoTipo=\"Recarga\" textoEstado=\"Exitosa\" textoTransaccion=\"5551234567\" textoImporte=\"$50.00\"", pantalla);
            Assert.Contains("[1] textoTipo=\"Recarga\" textoEstado=\"Exitosa\" textoTransaccion=\"5551234567\" textoImporte=\"$100.00\"", pantalla);
            // Rows that belong to any other number must be filtered out.
            Assert.DoesNotContain("5559876543", pantalla);
        }

        [Fact]
        public void BalanceDelDiaPideLaFechaYMuestraLoCalculadoDeEseDia()
        {
            using var prueba = EnReportes();

            Assert.Contains("Debe seleccionar una fecha", prueba.Hacer("tocar boton_reporte", "tocar botonBusquedaMostrarResultado"));
            var pantalla = prueba.Hacer("aceptar", "tocar botonBusquedaFecha", "fecha 2026-12-01", "aceptar", "tocar botonBusquedaMostrarResultado");

            Assert.Contains("contenido_titulo \"Balance día\"", pantalla);
            // The balance has three concept/value rows: the count of recargas, their total amount
            // and the compras amount for the chosen day.
            Assert.Contains("[0] lblConcepto=\"Recargas\" lblValor=\"2\"", pantalla);
            Assert.Contains("[1] lblConcepto=\"Importe recargas\" lblValor=\"$70.00\"", pantalla);
            Assert.Contains("[2] lblConcepto=\"Compras\" lblValor=\"$500.00\"", pantalla);
        }

        [Fact]
        public void UltimosDepositosMuestraLosReportesDeCompra()
        {
            using var prueba = EnReportes();

            var pantalla = prueba.Hacer("tocar boton_depositos");

            Assert.Contains("contenido_titulo \"Ultimos depósitos\"", pantalla);
            // A compra shows up here as a deposit entry with its bank, movement number, note and
            // Aplicado state.
            Assert.Contains("[0] textViewFechaDeposito=\"Fecha: 01/12/2026\" textViewBanco=\"Banamex\" textViewMovimiento=\"88231\" textViewImporte=\"$500.00\" textViewNotaDeposito=\"Nota: Compra de saldo\" textViewEstado=\"Aplicado\"", pantalla);
        }
    }
}
