/*
 * Covers the login lifecycle: the splash delay at boot, field validation and rejection on sign-in,
 * remembering the user, and logging out.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CalreTor.Tests
{
    public class SesionTests
    {
        [Fact]
        public void ArranqueMuestraSplashYALosDosSegundosInicioSesion()
        {
            using var prueba = new Prueba();
            var reloj = Stopwatch.StartNew();

            var pantalla = prueba.Encender();

            Assert.StartsWith("== Splash", pantalla);
            Assert.Contains("== InicioSesion", pantalla);
            // Encender returns only after the splash has handed over to InicioSesion, so the
            // stopwatch spans the whole delay.
            Assert.True(reloj.ElapsedMilliseconds >= 2000);
        }

        [Fact]
        public void IniciarSesionPideAmbosCamposMuestraElRechazoYAbreElMenuRecordandoElUsuario()
        {
            using var prueba = new Prueba();
            prueba.Encender();

            // With only the user typed, sign-in stops at the missing-field dialog before any
            // credential check.
            Assert.Contains("Opps! no has capturado el usuario o la contraseña", prueba.Hacer("escribir EditTextUsuario tienda", "tocar BotonIniciarSesion"));
            Assert.Contains("Usuario o contraseña incorrectos", prueba.Hacer("aceptar", "escribir EditTextPassword mala", "tocar BotonIniciarSesion"));
            var pantalla = prueba.Hacer("aceptar", "escribir EditTextPassword clave1", "tocar SesionCheckBox", "tocar BotonIniciarSesion");

            Assert.StartsWith("== MenuPrincipal", pantalla);
            Assert.Contains("contenido_titulo \"Inicio\"", pantalla);
            var guardado = File.ReadAllText(prueba.ArchivoSesion);
            // The remembered session keeps the user together with a firma and never the password
            // itself.
            Assert.StartsWith("{\"usuario\":\"tienda\",\"firma\":", guardado);
            Assert.DoesNotContain("clave1", guardado);
        }

        [Fact]
        public void CerrarSesionBorraElUsuarioRecordadoYVuelveAInicioSesion()
        {
            using var prueba = new Prueba();
            prueba.Entrar(recordar: true);

            // Menu item 4 logs out, and logging out must also delete the remembered session file.
            var pantalla = prueba.Hacer("tocar boton_menu", "elegir menu 4");

            Assert.StartsWith("== InicioSesion", pantalla);
            Assert.False(File.Exists(prueba.ArchivoSesion));
        }
    }
}
