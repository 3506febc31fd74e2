/*
 * Drives the app through the Prueba harness to check three things: automatic login from a
 * remembered session, opening and closing the side menu with back navigation, and the layout used
 * at an older SDK level. Each test asserts on the text screen a command returns, looking for "=="
 * screen headers, the "(deshabilitado)" menu state and "-- diálogo" blocks.
 */
using System.IO;
using Xunit;

namespace CalreTor.Tests
{
    public class MenuTests
    {
        [Fact]
        public void InicioAutomaticoEntraConElUsuarioRecordadoYSiElServicioLoRechazaLoBorra()
        {
            using var prueba = new Prueba();
            prueba.Entrar(recordar: true);

            // Boots a fresh Telefono over the same data folder, so the session file written by the
            // remembered login is still there and the app skips InicioSesion.
            var automatico = prueba.Encender();
            Assert.Contains("== MenuPrincipal", automatico);
            Assert.DoesNotContain("== InicioSesion", automatico);

            // Replaces the stored session with one holding a "pass" key instead of the "firma" a
            // real login writes. The next boot's automatic login is then rejected, and the file
            // must be gone once the dialog is accepted.
            File.WriteAllText(prueba.ArchivoSesion, "{\"usuario\":\"tienda\",\"pass\":\"vieja\"}");
            var rechazo = prueba.Encender();
            Assert.DoesNotContain("== MenuPrincipal", rechazo);
            Assert.Contains("Usuario o contraseña incorrectos", rechazo);
            Assert.StartsWith("== InicioSesion", prueba.Hacer("aceptar"));
            Assert.False(File.Exists(prueba.ArchivoSesion));
        }

        [Fact]
        public void ElMenuSeAbreConElBotonOConUnDeslizamientoYAtrasVuelveAInicioYLuegoTermina()
        {
            using var prueba = new Prueba();
            prueba.Entrar();

            // The menu button toggles: the first tap shows the menu enabled and the second marks
            // it deshabilitado.
            Assert.Contains("    menu\n", prueba.Hacer("tocar boton_menu"));
            Assert.Contains("    menu (deshabilitado)\n", prueba.Hacer("tocar boton_menu"));
            Assert.Contains("    menu\n", prueba.Hacer("deslizar container 10 300"));
            var reportes = prueba.Hacer("elegir menu 2");
            Assert.Contains("contenido_titulo \"Reportes\"", reportes);
            Assert.Contains("    menu (deshabilitado)\n", reportes);
            Assert.Contains("    menu\n", prueba.Hacer("deslizar container 10 300"));
            // A swipe from 300 to 10 closes the menu, and the following swipe with a third
            // argument still leaves it closed.
            Assert.Contains("    menu (deshabilitado)\n", prueba.Hacer("deslizar container 300 10"));
            Assert.Contains("    menu (deshabilitado)\n", prueba.Hacer("deslizar container 10 300 12"));

            // Back from Reportes returns to Inicio instead of leaving, and only the second back
            // ends the app.
            Assert.Contains("contenido_titulo \"Inicio\"", prueba.Hacer("atras"));
            Assert.Contains("== (la aplicación terminó)", prueba.Hacer("atras"));
        }

        [Fact]
        public void EnUnDispositivoAnteriorAAndroid3ElMenuEsUnDrawerYLosAvisosSonAlertDialogs()
        {
            using var prueba = new Prueba();
            // SDK level 10, instead of the harness default of 19, turns the menu into a drawer
            // whose labelled items appear only while it is open.
            prueba.Encender(sdk: 10);
            Assert.Contains("-- diálogo\n   Opps! no has capturado", prueba.Hacer("tocar BotonIniciarSesion"));
            var inicio = prueba.Hacer("aceptar", "escribir EditTextUsuario tienda", "escribir EditTextPassword clave1", "tocar BotonIniciarSesion");
            Assert.Contains("drawer\n  container\n", inicio);
            Assert.Contains("lblValor=\"$1,500.00\"", inicio);
            Assert.DoesNotContain("menu_basico_etiqueta", inicio);

            Assert.Contains("[2] menu_basico_etiqueta=\"Reportes\"", prueba.Hacer("tocar boton_menu"));
            var reportes = prueba.Hacer("elegir menu 2");
            Assert.Contains("contenido_titulo \"Reportes\"", reportes);
            Assert.DoesNotContain("menu_basico_etiqueta", reportes);
            Assert.Contains("-- diálogo\n   Debe seleccionar una fecha", prueba.Hacer("tocar boton_reporte", "tocar botonBusquedaMostrarResultado"));
            var balance = prueba.Hacer("aceptar", "tocar botonBusquedaFecha", "fecha 2026-12-01", "aceptar", "tocar botonBusquedaMostrarResultado");
            Assert.Contains("contenido_titulo \"Balance día\"", balance);
            Assert.Contains("[1] lblConcepto=\"Importe recargas\" lblValor=\"$70.00\"", balance);
        }
    }
}
