// Replacement of the Zaltarex service (ZaltarexServiceJS) on this machine: an HttpListener on localhost that checks
// each request's signature and answers each clave the client sends from its state, loaded from datos.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ZaltarexServiceJS
{
    public class Servicio : IDisposable
    {
        public const int PuertoPredeterminado = 8790;
        static readonly CultureInfo Mexico = CultureInfo.GetCultureInfo("es-MX");

        class Usuario { public string Nombre; public string Clave; public byte[] Firma; public int Rol; public decimal Saldo; public string[] Marcas; }
        class Movimiento { public int Id; public string Usuario, Tipo, Transaccion, Estado, Marca, Telefono; public decimal Importe; public DateTime Fecha; }
        class Deposito { public int Id; public string Usuario, Fecha, Banco, Movimiento, Nota, Estado, Ficha; public decimal Importe; }

        readonly HttpListener _escucha = new HttpListener();
        readonly string _base;
        readonly Dictionary<string, Usuario> _usuarios = new Dictionary<string, Usuario>();
        readonly List<Movimiento> _movimientos = new List<Movimiento>();
        readonly List<Deposito> _depositos = new List<Deposito>();
        readonly List<string> _comentarios = new List<string>();
        readonly Dictionary<string, byte[]> _archivos = new Dictionary<string, byte[]>();
        readonly JsonNode _datos;

        public Servicio(int puerto, string rutaDatos)
        {
            _base = "http://localhost:" + puerto;
            _datos = JsonNode.Parse(File.ReadAllText(rutaDatos));
            foreach (var u in _datos["usuarios"].AsArray())
            {
                var clave = (string)u["usuario"];
                _usuarios[clave] = new Usuario
                {
                    Clave = clave, Nombre = (string)u["nombre"], Rol = (int)u["rol"], Saldo = (decimal)u["saldo"],
                    Firma = Sha1(Encoding.UTF8.GetBytes(clave.ToUpper() + (string)u["password"])),
                    Marcas = u["marcas"].AsArray().Select(m => (string)m).ToArray()
                };
            }
            foreach (var m in _datos["movimientos"].AsArray())
                Registrar((string)m["usuario"], (string)m["tipo"], (string)m["transaccion"], (decimal)m["importe"], DateTime.Parse((string)m["fecha"], CultureInfo.InvariantCulture), (string)m["estado"], (string)m["marca"], (string)m["telefono"]);
            foreach (var d in _datos["depositos"].AsArray())
                _depositos.Add(new Deposito { Id = _depositos.Count + 1, Usuario = (string)d["usuario"], Fecha = (string)d["fecha"], Banco = (string)d["banco"], Movimiento = (string)d["movimiento"], Importe = (decimal)d["importe"], Nota = (string)d["nota"], Estado = (string)d["estado"], Ficha = (string)d["ficha"] });
            _escucha.Prefixes.Add(_base + "/");
        }

        public static Servicio Iniciar(int puerto = PuertoPredeterminado)
        {
            var servicio = new Servicio(puerto, Path.Combine(AppContext.BaseDirectory, "datos.json"));
            servicio._escucha.Start();
            servicio.Escuchar();
            return servicio;
        }

        public JsonArray Avisos => _datos["avisos"].AsArray();

        public void Dispose() => _escucha.Close();

        async void Escuchar()
        {
            while (_escucha.IsListening)
            {
                HttpListenerContext contexto;
                try
                {
                    contexto = await _escucha.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                lock (_usuarios)
                    Atender(contexto);
            }
        }

        void Atender(HttpListenerContext contexto)
        {
            var ruta = contexto.Request.Url.AbsolutePath;
            byte[] cuerpo;
            var tipo = "application/json";
            if (ruta.StartsWith("/ZaltarexServiceJS/archivos/") || ruta.StartsWith("/ZaltarexServiceJS/img/"))
            {
                var nombre = Path.GetFileName(ruta);
                cuerpo = ruta.Contains("/img/") ? Convert.FromBase64String((string)_datos["imagen"]) : _archivos.GetValueOrDefault(nombre);
                tipo = "application/octet-stream";
                if (cuerpo == null)
                    contexto.Response.StatusCode = 404;
            }
            else
            {
                var crudo = contexto.Request.RawUrl;
                var s = JsonNode.Parse(Uri.UnescapeDataString(crudo.Substring(crudo.IndexOf("?s=") + 3)));
                string respuesta;
                if (ruta.EndsWith("/js/Sesion"))
                    respuesta = Firmado(s, out _) ? Responder(true, true, "Bienvenido") : Responder(false, false, "Usuario o contraseña incorrectos");
                else if (!Firmado(s["aut"], out var usuario))
                    respuesta = Responder(false, false, "La sesión no es válida, inicie sesión nuevamente");
                else if (ruta.EndsWith("/js/Subir"))
                    respuesta = Subir(usuario, (string)s["clave"], contexto.Request.InputStream);
                else
                    respuesta = Solicitar(usuario, (string)s["clave"], s["par"].AsArray().ToDictionary(p => (string)p["n"], p => (string)p["v"]));
                cuerpo = Encoding.UTF8.GetBytes(respuesta);
            }
            contexto.Response.ContentType = tipo;
            if (cuerpo != null)
                contexto.Response.OutputStream.Write(cuerpo);
            contexto.Response.Close();
        }

        static byte[] Sha1(byte[] datos) => SHA1.HashData(datos);

        bool Firmado(JsonNode aut, out Usuario usuario)
        {
            _usuarios.TryGetValue(((string)aut["usuario"]).ToLower(), out usuario);
            if (usuario == null)
                return false;
            var firma = Sha1(usuario.Firma.Concat(BitConverter.GetBytes((int)aut["ts"])).ToArray());
            return Convert.ToHexString(firma).Equals((string)aut["pass"], StringComparison.OrdinalIgnoreCase);
        }

        static string Responder(bool exitoso, bool sesion, string mensaje, params JsonObject[] tablas) =>
            new JsonObject { ["exitoso"] = exitoso, ["sesion"] = sesion, ["mensaje"] = mensaje, ["dato"] = "", ["resultados"] = new JsonArray(tablas) }.ToJsonString();

        static string Rechazar(string mensaje) => Responder(false, true, mensaje);

        static JsonObject Tabla(string nombre, string[] columnas, IEnumerable<string[]> registros) => new JsonObject
        {
            ["n"] = nombre,
            ["col"] = new JsonArray(columnas.Select(c => (JsonNode)c).ToArray()),
            ["reg"] = new JsonArray(registros.Select(r => (JsonNode)new JsonArray(r.Select(c => (JsonNode)c).ToArray())).ToArray())
        };

        static string Moneda(decimal importe) => importe.ToString("C", Mexico);

        void Registrar(string usuario, string tipo, string transaccion, decimal importe, DateTime fecha, string estado, string marca, string telefono) =>
            _movimientos.Add(new Movimiento { Id = _movimientos.Count + 1, Usuario = usuario, Tipo = tipo, Transaccion = transaccion, Importe = importe, Fecha = fecha, Estado = estado, Marca = marca, Telefono = telefono });

        static readonly string[] ColumnasMovimientos = { "Id", "Tipo", "Folio", "Transacción", "Importe", "Fecha", "Estado", "Marca" };

        string Movimientos(IEnumerable<Movimiento> movimientos) => Responder(true, true, "", Tabla("Movimientos", ColumnasMovimientos,
            movimientos.OrderByDescending(m => m.Id).Select(m => new[] { m.Id.ToString(), m.Tipo, (100000 + m.Id).ToString(), m.Transaccion, Moneda(m.Importe), m.Fecha.ToString("dd/MM/yyyy HH:mm"), m.Estado, m.Marca })));

        static bool Importe(string texto, out decimal importe) => decimal.TryParse(texto, NumberStyles.Number, CultureInfo.InvariantCulture, out importe) && importe > 0;

        string Subir(Usuario usuario, string nombre, Stream contenido)
        {
            var memoria = new MemoryStream();
            contenido.CopyTo(memoria);
            _archivos[nombre] = memoria.ToArray();
            return Responder(true, true, _base + "/ZaltarexServiceJS/archivos/" + Uri.EscapeDataString(nombre));
        }

        string Solicitar(Usuario usuario, string clave, Dictionary<string, string> p)
        {
            var propios = _movimientos.Where(m => m.Usuario == usuario.Clave);
            switch (clave)
            {
                case "DASHMOVRECARGAMATIC":
                {
                    var hoy = propios.Where(m => m.Tipo == "Recarga" && m.Fecha.Date == DateTime.Today).ToList();
                    return Responder(true, true, "",
                        Tabla("Informacion", new[] { "Concepto", "Valor" }, new[]
                        {
                            new[] { "Saldo disponible", Moneda(usuario.Saldo) },
                            new[] { "Recargas del día", hoy.Count.ToString() },
                            new[] { "Importe del día", Moneda(hoy.Sum(m => m.Importe)) }
                        }),
                        Tabla("Avisos", new[] { "Aviso" }, _datos["avisos"].AsArray().Select(a => new[] { (string)a })));
                }
                case "OBTPRODRECARGAMATIC":
                    return Responder(true, true, "", Tabla("Productos", new[] { "Marca", "Multiplicador", "Clave" },
                        _datos["productos"].AsArray().Where(x => usuario.Marcas.Contains((string)x["marca"])).Select(x => new[] { (string)x["marca"], ((int)x["monto"]).ToString(), (string)x["clave"] })));
                case "REPBANAPP":
                    return Responder(true, true, "", Tabla("Bancos", new[] { "Id", "Nombre" }, _datos["bancos"].AsArray().Select(b => new[] { (string)b["id"], (string)b["nombre"] })));
                case "VENTA":
                {
                    var producto = _datos["productos"].AsArray().FirstOrDefault(x => (string)x["clave"] == p.GetValueOrDefault("producto") && usuario.Marcas.Contains((string)x["marca"]));
                    if (producto == null)
                        return Rechazar("El producto no existe");
                    var destino = p.GetValueOrDefault("destino") ?? "";
                    if (destino.Length != 10 || !destino.All(char.IsDigit))
                        return Rechazar("El número destino debe tener 10 dígitos");
                    if (!int.TryParse(p.GetValueOrDefault("cantidad"), out var cantidad) || cantidad < 1)
                        return Rechazar("La cantidad no es un número válido");
                    var importe = (int)producto["monto"] * cantidad;
                    if (usuario.Saldo < importe)
                        return Rechazar("Saldo insuficiente para realizar la recarga");
                    usuario.Saldo -= importe;
                    Registrar(usuario.Clave, "Recarga", destino, importe, DateTime.Now, "Exitosa", (string)producto["marca"], destino);
                    return Responder(true, true, $"Recarga de {Moneda(importe)} al {destino} realizada, folio {100000 + _movimientos.Count}");
                }
                case "ULTMOVRECARGAMATIC":
                    return Movimientos(propios.OrderByDescending(m => m.Id).Take(10));
                case "MOVDIARECARGAMATIC":
                {
                    var fecha = DateTime.Parse(p["Fecha"], Mexico).Date;
                    var tipo = p["Tipo"] == "1" ? "Recarga" : p["Tipo"] == "2" ? "Compra" : null;
                    return Movimientos(propios.Where(m => m.Fecha.Date == fecha && (tipo == null || m.Tipo == tipo)));
                }
                case "MOVTELRECARGAMATIC":
                    return Movimientos(propios.Where(m => m.Telefono == p["Telefono"]));
                case "BALRECARGAMATIC":
                {
                    var fecha = DateTime.Parse(p["Fecha"], Mexico).Date;
                    var delDia = propios.Where(m => m.Fecha.Date == fecha).ToList();
                    var recargas = delDia.Where(m => m.Tipo == "Recarga").ToList();
                    return Responder(true, true, "", Tabla("Balance", new[] { "Concepto", "Valor" }, new[]
                    {
                        new[] { "Recargas", recargas.Count.ToString() },
                        new[] { "Importe recargas", Moneda(recargas.Sum(m => m.Importe)) },
                        new[] { "Compras", Moneda(delDia.Where(m => m.Tipo == "Compra").Sum(m => m.Importe)) },
                        new[] { "Saldo actual", Moneda(usuario.Saldo) }
                    }));
                }
                case "CONSOLAPP":
                    return Responder(true, true, "", Tabla("Depositos", new[] { "Id", "Fecha Deposito", "Banco", "Movimiento", "Importe", "Nota Deposito", "Estado" },
                        _depositos.Where(d => d.Usuario == usuario.Clave).OrderByDescending(d => d.Id).Select(d => new[] { d.Id.ToString(), d.Fecha, d.Banco, d.Movimiento, Moneda(d.Importe), d.Nota, d.Estado })));
                case "GENSOLAPP":
                {
                    var banco = _datos["bancos"].AsArray().FirstOrDefault(b => (string)b["id"] == p.GetValueOrDefault("Cuenta_Banco"));
                    if (banco == null)
                        return Rechazar("El banco no existe");
                    if (!Importe(p.GetValueOrDefault("Importe"), out var importe))
                        return Rechazar("El importe no es un número válido");
                    _depositos.Add(new Deposito { Id = _depositos.Count + 1, Usuario = usuario.Clave, Fecha = p["Fecha_Deposito"], Banco = (string)banco["nombre"], Movimiento = p["Movimiento"], Importe = importe, Nota = p["Comentario_Cliente"], Estado = "Pendiente", Ficha = p["Ficha"] });
                    return Responder(true, true, $"Reporte de compra recibido con folio {_depositos.Count}");
                }
                case "CAMPASSRECARGAMATIC":
                    if (Convert.ToHexString(usuario.Firma) != p.GetValueOrDefault("PasswordAnterior"))
                        return Rechazar("La contraseña anterior es incorrecta");
                    usuario.Firma = Convert.FromHexString(p["PasswordNuevo"]);
                    return Responder(true, true, "La contraseña ha sido cambiada");
                case "ENVCOMENT":
                    if (string.IsNullOrWhiteSpace(p.GetValueOrDefault("Comentario")))
                        return Rechazar("El comentario no puede estar vacío");
                    _comentarios.Add(p["Comentario"]);
                    return Responder(true, true, "Gracias, recibimos tu sugerencia");
                case "ACCTRAS":
                {
                    if (!Importe(p.GetValueOrDefault("Importe"), out var importe))
                        return Rechazar("El importe no es un número válido");
                    if (!_usuarios.TryGetValue((p.GetValueOrDefault("Destino") ?? "").ToLower(), out var destino) || destino == usuario)
                        return Rechazar("El usuario destino no existe");
                    if (usuario.Saldo < importe)
                        return Rechazar("Saldo insuficiente para el traspaso");
                    usuario.Saldo -= importe;
                    destino.Saldo += importe;
                    Registrar(usuario.Clave, "Traspaso", "Enviado a " + destino.Clave, importe, DateTime.Now, "Aplicado", "", "");
                    Registrar(destino.Clave, "Traspaso", "Recibido de " + usuario.Clave, importe, DateTime.Now, "Aplicado", "", "");
                    return Responder(true, true, $"Traspaso de {Moneda(importe)} a {destino.Clave} realizado");
                }
                case "ObtenerElementosMenu":
                {
                    var version = decimal.Parse(p["Version"], CultureInfo.InvariantCulture);
                    var elementos = _datos["elementos"].AsArray().Where(e => decimal.Parse((string)e["NoVersion"], CultureInfo.InvariantCulture) > version).ToList();
                    var ids = elementos.Select(e => (string)e["Id"]).ToList();
                    string[] Fila(JsonNode nodo, string[] columnas) => columnas.Select(c => c == "ImagenRuta" ? _base + "/ZaltarexServiceJS/img/" + (string)nodo[c] : (string)nodo[c]).ToArray();
                    var columnasCampos = new[] { "Id", "Tipo", "Nombre", "Etiqueta", "ValorPredeterminado", "Visible", "Elemento", "OrigenDatos" };
                    var columnasElementos = new[] { "Id", "Padre", "NoVersion", "Clave", "ImagenRuta", "Nombre", "Descripcion", "Permitido", "Modulo", "Tamaño" };
                    return Responder(true, true, "",
                        Tabla("Version", new[] { "ActualizarTodo" }, new[] { new[] { version == 0 ? "True" : "False" } }),
                        Tabla("Campos", columnasCampos, _datos["campos"].AsArray().Where(c => ids.Contains((string)c["Elemento"])).Select(c => Fila(c, columnasCampos))),
                        Tabla("Elementos", columnasElementos, elementos.Select(e => Fila(e, columnasElementos))));
                }
                case "Obtener_Usuarios_Rol":
                    return Responder(true, true, "", Tabla("Usuarios", new[] { "Usuario", "Nombre" },
                        _usuarios.Values.Where(u => u.Rol.ToString() == p.GetValueOrDefault("Rol")).Select(u => new[] { u.Clave, u.Nombre })));
                default:
                    return Rechazar("Solicitud desconocida: " + clave);
            }
        }
    }
}
