using System.Linq;
using Xunit;
using Zaltarex;
using ZaltarexServiceJS;

namespace CalreTor.Tests
{
    public class ApiTests
    {
        public const string Servidor = "http://localhost:8790";

        [Fact]
        public void IniciarSesionYSolicitarLosBancosDelServicio()
        {
            using var servicio = Servicio.Iniciar();

            var sesion = Api.IniciarSesion("Tienda", "clave1", Servidor, "CalreTor").Ejecutar();
            var bancos = Api.ObtenerBancos("CalreTor").Ejecutar();

            Assert.True(sesion.Exitoso, sesion.Mensaje);
            Assert.True(bancos.Exitoso, bancos.Mensaje);
            Assert.Equal(new[] { "Banamex", "Bancomer", "Santander" }, bancos.Resultados[0].Select(r => r["Nombre"]));
        }

        [Fact]
        public void UnaContraseñaEquivocadaEsRechazada()
        {
            using var servicio = Servicio.Iniciar();

            var sesion = Api.IniciarSesion("tienda", "otra", Servidor, "CalreTor").Ejecutar();

            Assert.False(sesion.Exitoso);
            Assert.Equal("Usuario o contraseña incorrectos", sesion.Mensaje);
        }
    }
}
