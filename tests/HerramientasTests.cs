/*
 * UI tests of the Herramientas menu: each test signs in through Prueba, opens menu entry 3, and
 * drives the screens with text commands whose returned screen text is searched for messages. They
 * cover reporting a purchase, changing the password, sending a suggestion and moving balance to
 * another user. Both the app's own field checks and the rejections the local service sends back
 * are checked.
 */
using Xunit;

namespace CalreTor.Tests
{
    public class HerramientasTests
    {
        /// <summary>
        /// The default is the tienda account, and callers dispose the returned Prueba with using.
        /// </summary>
        static Prueba EnHerramientas(string usuario = "tienda", string clave = "clave1")
        {
            var prueba = new Prueba();
            prueba.Entrar(usuario, clave);
            prueba.Hacer("tocar boton_menu", "elegir menu 3");
            return prueba;
        }

        [Fact]
        public void ReportarCompraPideCadaCampoYLaFotoDeLaFichaQueSubeConElReporte()
        {
            using var prueba = EnHerramientas();

            // The service never sends these missing-field messages, so the screen raises each one
            // before any GENSOLAPP request; each later step begins with aceptar before it fills
            // the next field.
            Assert.Contains("Por favor ingresar número de autorización", prueba.Hacer("tocar botonReportarCompra", "tocar botonEnviar"));
            Assert.Contains("Por favor ingresar importe", prueba.Hacer("aceptar", "escribir editTextAutorizacion 4455", "tocar botonEnviar"));
            Assert.Contains("Por favor seleccionar un banco", prueba.Hacer("aceptar", "escribir editTextImporte 300", "tocar botonEnviar"));
            // The bank list comes from the service's REPBANAPP table and is shown with each
            // entry's position.
            Assert.Contains("[2] Santander", prueba.Hacer("aceptar", "tocar botonBanco"));
            Assert.Contains("Por favor seleccionar la fecha del depósito", prueba.Hacer("elegir 2", "tocar botonEnviar"));
            Assert.Contains("Por favor capturar la imagen de la ficha", prueba.Hacer("aceptar", "tocar botonFecha", "fecha 2026-12-09", "aceptar", "tocar botonEnviar"));
            Assert.Contains("imagenCapturada [imagen 4x4]", prueba.Hacer("aceptar", "escribir editTextFolio F-77", "escribir editTextComentario Pago semanal", "tocar botonCapturarFicha"));
            // GENSOLAPP answers with the new total count of deposits. datos.json brings one
            // deposit, so the report sent here gets folio 2.
            Assert.Contains("Reporte de compra recibido con folio 2", prueba.Hacer("tocar botonEnviar"));
            Assert.Contains("contenido_titulo \"Herramientas\"", prueba.Hacer("aceptar"));

            var depositos = prueba.Hacer("tocar boton_menu", "elegir menu 2", "tocar boton_depositos");
            // CONSOLAPP lists the user's deposits newest first, so row 0 is the report just sent.
            // It has Pendiente as set by the service and the date as formatted by the screen.
            Assert.Contains("[0] textViewFechaDeposito=\"Fecha: 09/12/2026\" textViewBanco=\"Santander\" textViewMovimiento=\"4455\" textViewImporte=\"$300.00\" textViewNotaDeposito=\"Nota: Pago semanal\" textViewEstado=\"Pendiente\"", depositos);
        }

        [Fact]
        public void ReportarCompraDeBanamexNoPideLaFoto()
        {
            using var prueba = EnHerramientas();

            // Folio and comment are left blank here, yet the service reads Ficha,
            // Comentario_Cliente and Fecha_Deposito with the dictionary indexer, so the app must
            // still send those parameters.
            var pantalla = prueba.Hacer("tocar botonReportarCompra", "escribir editTextAutorizacion 1", "escribir editTextImporte 50", "tocar botonBanco", "elegir 0",
                "tocar botonFecha", "aceptar", "tocar botonEnviar");

            Assert.Contains("Reporte de compra recibido con folio 2", pantalla);
        }

        [Fact]
        public void CambiarContraseñaValidaLosCamposCierraLaSesionYSoloLaNuevaEntra()
        {
            using var prueba = EnHerramientas();

            // The first three messages are the screen's own checks. The fourth comes from the
            // service, which compares the hex of the stored hash with PasswordAnterior.
            Assert.Contains("La contraseña anterior no puede estar vacía", prueba.Hacer("tocar botonCambiarContraseña", "tocar botonCambiar"));
            Assert.Contains("La contraseña nueva no puede estar vacía", prueba.Hacer("aceptar", "escribir passwordAnterior otra", "tocar botonCambiar"));
            Assert.Contains("La contraseña nueva no coincide con la confirmación", prueba.Hacer("aceptar", "escribir passwordNuevo nueva1", "escribir passwordConfirmar nueva2", "tocar botonCambiar"));
            Assert.Contains("La contraseña anterior es incorrecta", prueba.Hacer("aceptar", "escribir passwordConfirmar nueva1", "tocar botonCambiar"));
            // On success the service replaces the stored hash with the hex-decoded PasswordNuevo,
            // so later sign-ins are checked against the new password.
            Assert.Contains("La contraseña ha sido cambiada", prueba.Hacer("aceptar", "escribir passwordAnterior clave1", "tocar botonCambiar"));
            Assert.StartsWith("== InicioSesion", prueba.Hacer("aceptar"));

            // The old password now fails the signature check, while nueva1 opens the main menu.
            Assert.Contains("Usuario o contraseña incorrectos", prueba.Hacer("escribir EditTextUsuario tienda", "escribir EditTextPassword clave1", "tocar BotonIniciarSesion"));
            Assert.StartsWith("== MenuPrincipal", prueba.Hacer("aceptar", "escribir EditTextPassword nueva1", "tocar BotonIniciarSesion"));
        }

        [Fact]
        public void SugerenciasEnviaElComentarioYMuestraElRechazoDeUnoVacio()
        {
            using var prueba = EnHerramientas();

            // The service rejects a blank or whitespace-only comment, and the screen shows that
            // rejection.
            Assert.Contains("El comentario no puede estar vacío", prueba.Hacer("tocar botonSugerencias", "tocar BotonEnviar"));
            Assert.Contains("Gracias, recibimos tu sugerencia", prueba.Hacer("aceptar", "escribir TextoComentarios Más montos de Unefon", "tocar BotonEnviar"));
            Assert.Contains("contenido_titulo \"Herramientas\"", prueba.Hacer("aceptar"));
        }

        [Fact]
        public void TraspasoMueveSaldoAOtroUsuarioYMuestraLosRechazos()
        {
            using var prueba = EnHerramientas();

            // The service checks the amount first, then looks up the destination by its
            // lower-cased name, rejecting an unknown user or the sender itself, and only then
            // checks the balance.
            Assert.Contains("El usuario destino no existe", prueba.Hacer("tocar botonTraspaso", "escribir TextoDestino nadie", "escribir TextoImporte 100", "tocar BotonTraspaso"));
            Assert.Contains("Saldo insuficiente para el traspaso", prueba.Hacer("aceptar", "escribir TextoDestino abarrotes", "escribir TextoImporte 99999", "tocar BotonTraspaso"));
            Assert.Contains("Traspaso de $100.00 a abarrotes realizado", prueba.Hacer("aceptar", "escribir TextoImporte 100", "tocar BotonTraspaso"));
            // Worked example: tienda starts at $1,500.00 and sends 100, so the refreshed dashboard
            // shows $1,400.00.
            Assert.Contains("lblConcepto=\"Saldo disponible\" lblValor=\"$1,400.00\"", prueba.Hacer("aceptar", "tocar boton_menu", "elegir menu 0", "tocar botonActualizar"));

            // Menu entry 4 leads back to sign-in. abarrotes, credited with the 100, shows $130.00,
            // so it started at $30.00.
            Assert.Contains("lblConcepto=\"Saldo disponible\" lblValor=\"$130.00\"", prueba.Hacer("tocar boton_menu", "elegir menu 4",
                "escribir EditTextUsuario abarrotes", "escribir EditTextPassword clave2", "tocar BotonIniciarSesion"));
        }
    }
}
