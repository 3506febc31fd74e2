/*
 * Boots a simulated phone over a private temporary data folder, feeds it text commands and returns
 * the resulting screen. Disposal stops the service and deletes that folder with everything the app
 * wrote.
 */
using System;
using System.IO;
using Dispositivo;
using ZaltarexServiceJS;

namespace CalreTor.Tests
{
    public sealed class Prueba : IDisposable
    {
        public readonly Servicio Servicio = Servicio.Iniciar();
        readonly string _datos = Directory.CreateTempSubdirectory("calretor").FullName;
        Telefono _telefono;

        public string ArchivoSesion => Path.Combine(_datos, "files", "sesion.zaltarex");

        /// <summary>
        /// Each call builds a new Telefono over the same folder, so files such as the session
        /// survive between boots; Hacer needs this to have run first.
        /// </summary>
        public string Encender(int sdk = 19)
        {
            _telefono = new Telefono(typeof(Splash).Assembly, sdk, _datos);
            return _telefono.Encender();
        }

        public string Hacer(params string[] comandos)
        {
            // With no commands the result stays the empty string; otherwise only the screen after
            // the last command is returned.
            var pantalla = "";
            foreach (var comando in comandos)
                pantalla = _telefono.Ejecutar(comando);
            return pantalla;
        }

        public string Entrar(string usuario = "tienda", string clave = "clave1", bool recordar = false, int sdk = 19)
        {
            Encender(sdk);
            Hacer("escribir EditTextUsuario " + usuario, "escribir EditTextPassword " + clave);
            if (recordar)
                Hacer("tocar SesionCheckBox");
            return Hacer("tocar BotonIniciarSesion");
        }

        public void Dispose()
        {
            Servicio.Dispose();
            Directory.Delete(_datos, true);
        }
    }
}
