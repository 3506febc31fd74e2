/*
 * Integration tests that start the local service on its default port, sign in through Api and
 * check the tables that come back. They also cover chains of requests run through ColaSolicitud
 * and the navigation elements stored in a cache folder. Each test starts a fresh service that
 * reloads datos.json, so balances and records changed in one test are gone in the next. All of
 * them bind the same port, which is why the assembly turns off parallel test runs.
 */
using System.IO;
using System.Linq;
using Xunit;
using Zaltarex;
using Zaltarex.JSon;
using Zaltarex.Navegacion;
using ZaltarexServiceJS;

namespace CalreTor.Tests
{
    public class ApiTests
    {
        /// <summary>
        /// Must match Servicio.PuertoPredeterminado (8790), the port that Servicio.Iniciar()
        /// listens on when it is called with no argument.
        /// </summary>
        public const string Servidor = "http://localhost:8790";

        [Fact]
        public void IniciarSesionYSolicitarLosBancosDelServicio()
        {
            using var servicio = Servicio.Iniciar();

            // The service lowercases the user name before looking it up, so "Tienda" signs in the
            // same as "tienda".
            var sesion = Api.IniciarSesion("Tienda", "clave1", Servidor, "CalreTor").Ejecutar();
            // The service answers every request other than sign-in only when it carries a valid
            // aut signature, so this call succeeding shows that Api signs it with the session
            // opened above.
            var bancos = Api.ObtenerBancos("CalreTor").Ejecutar();

            Assert.True(sesion.Exitoso, sesion.Mensaje);
            Assert.True(bancos.Exitoso, bancos.Mensaje);
            Assert.Equal(new[] { "Banamex", "Bancomer", "Santander" }, bancos.Resultados[0].Select(r => r["Nombre"]));
        }

        [Fact]
        public void UnaContraseñaEquivocadaEsRechazada()
        {
            using var servicio = Servicio.Iniciar();

            // The service checks the signature against the stored hash of the upper-cased user
            // name plus the password, so a wrong password fails at /js/Sesion with this exact
            // message.
            var sesion = Api.IniciarSesion("tienda", "otra", Servidor, "CalreTor").Ejecutar();

            Assert.False(sesion.Exitoso);
            Assert.Equal("Usuario o contraseña incorrectos", sesion.Mensaje);
        }

        [Fact]
        public void ColaSolicitudEncadenaSolicitudesYFuncionesYEsperarDaLaUltimaRespuesta()
        {
            using var servicio = Servicio.Iniciar();
            Api.IniciarSesion("tienda", "clave1", Servidor, "CalreTor").Ejecutar();
            string banco = null, saldo = null;

            var ultima = ColaSolicitud.Iniciar(Api.ObtenerBancos("CalreTor"))
                .Continuar(r => { banco = r.Resultados[0][0]["Nombre"]; })
                .Continuar((Respuesta r) => Api.ObtenerDashboard())
                .Continuar(r => { saldo = r.Resultados[0][0]["Valor"]; })
                .Continuar(() => Api.ObtenerUltimosMovimientos())
                .Esperar();

            Assert.Equal("Banamex", banco);
            // Saldo disponible is the first row of the dashboard's Informacion table, formatted by
            // the service as es-MX currency.
            Assert.Equal("$1,500.00", saldo);
            // Movements come newest first by id, so row 0 is the signed-in user's latest movement.
            Assert.Equal("5559876543", ultima.Resultados[0][0]["Transacción"]);

            // A request that has already run can still start a queue, and the step that follows it
            // must still run and give the dashboard.
            var bancos = Api.ObtenerBancos("CalreTor");
            bancos.Ejecutar();
            var despues = ColaSolicitud.Iniciar(bancos).Continuar(() => Api.ObtenerDashboard()).Esperar();
            Assert.Equal("Saldo disponible", despues.Resultados[0][0]["Concepto"]);

            // The Bancos table has only Id and Nombre, so this action reads a column that is not
            // there; Esperar must still return, with a response marked as failed.
            var fallida = ColaSolicitud.Iniciar(Api.ObtenerBancos("CalreTor")).Continuar(r => { saldo = r.Resultados[0][0]["Saldo"]; }).Esperar();
            Assert.False(fallida.Exitoso);
        }

        [Fact]
        public void LosElementosDeNavegacionLleganConSusCamposEImagenesYSeGuardanEnElCache()
        {
            using var servicio = Servicio.Iniciar();
            var cache = Directory.CreateTempSubdirectory("elementos").FullName;
            Api.InicializarParametros(cache, "CalreTor", 480);
            var anterior = Path.Combine(Directory.CreateDirectory(Path.Combine(cache, "CacheImagenes")).FullName, "1.png");
            // This image is planted before sign-in, and an assertion below expects the download to
            // leave an existing image with this name unchanged.
            File.WriteAllText(anterior, "imagen de un inicio anterior");

            // ObtenerElementosMenu answers with the elements whose NoVersion exceeds the Version
            // sent, their fields, and an ActualizarTodo flag that is True only for version 0. It
            // also rewrites each ImagenRuta into an img address that always serves the same image.
            var sesion = Api.IniciarSesion("tienda", "clave1", Servidor, "CalreTor", actualizarElementos: true).Ejecutar();
            var raiz = Elemento.ObtenerElementos(0);

            Assert.True(sesion.Exitoso, sesion.Mensaje);
            Assert.Equal(new[] { "Recarga", "Reportes" }, raiz.Select(e => e.Nombre));
            Assert.Equal(new[] { "Telefono", "Monto" }, raiz[0].Campos.Select(c => c.Nombre));
            Assert.True(File.Exists(raiz[0].ImagenLocal));
            Assert.Equal("imagen de un inicio anterior", File.ReadAllText(anterior));
            Assert.Equal(new[] { "Movimientos del día" }, Elemento.ObtenerElementos(2).Select(e => e.Nombre));
            var guardados = CacheElementos.Cargar(cache);
            // Reading the cache folder back must give all three element ids, with their size and
            // field data kept.
            Assert.Equal(new[] { 1, 2, 3 }, guardados.Select(e => e.Id));
            Assert.Equal(TamañoElementos.Icono, guardados[2].Tamaño);
            // The second field of element 1 takes its options from OBTPRODRECARGAMATIC, the
            // service's product list.
            Assert.Equal("OBTPRODRECARGAMATIC", guardados[0].Campos[1].OrigenDatos);
        }

        [Fact]
        public void ObtenerUsuariosRolDaLosUsuariosDeEseRol()
        {
            using var servicio = Servicio.Iniciar();
            Api.IniciarSesion("distribuidor", "clave3", Servidor, "CalreTor").Ejecutar();

            // The service compares each user's Rol as text with the Rol parameter, so 2 must
            // arrive as "2". Users of other roles, like the signed-in distribuidor, are left out.
            var usuarios = Api.Obtener_Usuarios_Rol(2).Ejecutar();

            Assert.Equal(new[] { "tienda", "abarrotes" }, usuarios.Resultados[0].Select(r => r["Usuario"]));
        }
    }
}
