// The device: stand-in for an Android phone (Spanish, Mexico) running the app. It starts the launcher activity,
// runs the main loop, takes one command at a time (tap, type, pick, swipe, Back) and prints the screen; its camera
// writes a blank placeholder picture. The console program and the tests drive it alike.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Dispositivo
{
    public class Telefono
    {
        static readonly TimeSpan Limite = TimeSpan.FromSeconds(60);
        const string Foto = "iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAD0lEQVR4nGP4jwQYiOMAANuQL9FuRbCyAAAAAElFTkSuQmCC";
        string _nota;

        public Telefono(Assembly aplicacion, int sdk, string datos)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("es-MX");
            Anfitrion.Iniciar(aplicacion, sdk, datos);
            // The camera intent here writes the same fixed picture to the output path and returns
            // Ok at once, with no camera shown, where an Android camera app lets the user take the
            // photo.
            Anfitrion.Aplicaciones["android.media.action.IMAGE_CAPTURE"] = intent =>
            {
                File.WriteAllBytes(((Android.Net.Uri)intent.GetParcelableExtra("output")).Path, Convert.FromBase64String(Foto));
                return Result.Ok;
            };
        }

        public bool Apagado => Anfitrion.Terminada || Anfitrion.Actual == null;

        public string Encender()
        {
            Correr(false);
            var inicio = Pantalla();
            Correr(true);
            var pantalla = Pantalla();
            return pantalla == inicio ? inicio : inicio + pantalla;
        }

        public string Ejecutar(string comando)
        {
            Anfitrion.Bucle.Post(_ => Accion(comando.Trim().Split(' ')), null);
            Correr(true);
            return Pantalla();
        }

        void Correr(bool esperar)
        {
            try
            {
                if (!Anfitrion.Bucle.Ejecutar(esperar, Limite))
                    _nota = "(la aplicación no respondió)";
            }
            catch (Exception e)
            {
                _nota = "(la aplicación se detuvo: " + e + ")";
                Anfitrion.Terminar();
            }
        }

        void Accion(string[] partes)
        {
            Action accion;
            try
            {
                accion = Preparar(partes);
            }
            catch (Exception)
            {
                _nota = "(no se puede: " + string.Join(" ", partes) + ")";
                return;
            }
            accion?.Invoke();
        }

        static Action Preparar(string[] partes)
        {
            var actividad = Anfitrion.Actual;
            var dialogo = actividad.Dialogos.LastOrDefault() as AlertDialog;
            var raiz = dialogo != null ? dialogo.Vista : actividad.Window.DecorView;
            View Vista(int parte)
            {
                var vista = raiz == null ? null : Buscar(raiz, Anfitrion.Id("Id", partes[parte]));
                if (vista == null || !vista.Enabled)
                    throw new ArgumentException(partes[parte]);
                return vista;
            }
            switch (partes[0])
            {
                case "escribir":
                    var campo = (EditText)Vista(1);
                    return () => campo.Text = string.Join(" ", partes.Skip(2));
                case "tocar":
                    return Vista(1).Tocar;
                case "elegir" when partes.Length == 2:
                    var elemento = int.Parse(partes[1]);
                    if (elemento >= dialogo.Elementos.Length)
                        throw new ArgumentException(partes[1]);
                    return () => dialogo.Elegir(elemento);
                case "elegir":
                    var lista = (ListView)Vista(1);
                    var fila = int.Parse(partes[2]);
                    if (fila >= lista.Adapter.Count)
                        throw new ArgumentException(partes[2]);
                    return () => lista.ElegirFila(fila);
                case "fecha":
                    var calendario = (DatePickerDialog)dialogo ?? throw new ArgumentException(partes[0]);
                    var fecha = DateTime.ParseExact(partes[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return () => calendario.Fecha = fecha;
                case "aceptar":
                    if (dialogo.TextoAceptar == null)
                        throw new ArgumentException(partes[0]);
                    return dialogo.Aceptar;
                case "atras":
                    if (dialogo == null)
                        return actividad.OnBackPressed;
                    return dialogo.Cancelable ? dialogo.Cancel : null;
                case "deslizar":
                    var vista = Vista(1);
                    var puntos = partes.Skip(2).Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                    if (puntos.Length < 2)
                        throw new ArgumentException(partes[0]);
                    var pasos = (puntos.Length - 1) * 10;
                    return () =>
                    {
                        for (var paso = 0; paso <= pasos; paso++)
                        {
                            var accion = paso == 0 ? MotionEventActions.Down : paso == pasos ? MotionEventActions.Up : MotionEventActions.Move;
                            var tramo = Math.Min(paso / 10, puntos.Length - 2);
                            var x = puntos[tramo] + (puntos[tramo + 1] - puntos[tramo]) * (paso - tramo * 10) / 10;
                            vista.DispatchTouchEvent(MotionEvent.Obtain(0, paso * 20, accion, x, 100, MetaKeyStates.None));
                        }
                    };
                default:
                    throw new ArgumentException(partes[0]);
            }
        }

        static View Buscar(View vista, int id)
        {
            if (vista.Visibility != ViewStates.Visible)
                return null;
            if (vista.Id == id)
                return vista;
            var grupo = vista as ViewGroup;
            return grupo == null ? null : Enumerable.Range(0, grupo.ChildCount).Select(i => Buscar(grupo.GetChildAt(i), id)).FirstOrDefault(v => v != null);
        }

        string Pantalla()
        {
            var texto = new StringBuilder();
            var actividad = Anfitrion.Actual;
            if (actividad == null)
                texto.AppendLine("== (la aplicación terminó)");
            else
            {
                texto.AppendLine($"== {actividad.GetType().Name} · {actividad.Title}");
                Escribir(texto, actividad.Window.DecorView, "");
                foreach (var dialogo in actividad.Dialogos.OfType<AlertDialog>())
                {
                    texto.AppendLine("-- diálogo" + (dialogo.Titulo == null ? "" : ": " + dialogo.Titulo));
                    if (dialogo.Mensaje != null)
                        texto.AppendLine("   " + dialogo.Mensaje.Replace("\r\n", " "));
                    for (var i = 0; dialogo.Elementos != null && i < dialogo.Elementos.Length; i++)
                        texto.AppendLine($"   [{i}] {dialogo.Elementos[i]}");
                    if (dialogo is DatePickerDialog fecha)
                        texto.AppendLine("   fecha: " + fecha.Fecha.ToString("yyyy-MM-dd"));
                    if (dialogo.Vista != null)
                        Escribir(texto, dialogo.Vista, "   ");
                    if (dialogo.TextoAceptar != null)
                        texto.AppendLine($"   <{dialogo.TextoAceptar}>");
                }
            }
            if (_nota != null)
                texto.AppendLine(_nota);
            _nota = null;
            return texto.ToString();
        }

        static void Escribir(StringBuilder texto, View vista, string sangria)
        {
            if (vista.Visibility != ViewStates.Visible)
                return;
            var nombre = vista.Id == 0 ? null : Anfitrion.Nombre("Id", vista.Id);
            var linea = Describir(vista);
            if (nombre != null || linea != "")
            {
                texto.AppendLine(sangria + (nombre ?? "·") + linea);
                sangria += "  ";
            }
            if (vista is ListView lista && lista.Adapter != null)
                for (var i = 0; i < lista.Adapter.Count; i++)
                    texto.AppendLine($"{sangria}[{i}]{Fila(lista.Adapter.GetView(i, null, lista))}");
            else if (vista is ViewGroup grupo)
                for (var i = 0; i < grupo.ChildCount; i++)
                    Escribir(texto, grupo.GetChildAt(i), sangria);
        }

        static string Describir(View vista)
        {
            var linea = vista is TextView t && (t.Text != "" || t is EditText) ? $" \"{t.Text}\"" : "";
            if (vista is CheckBox casilla)
                linea += casilla.Checked ? " [x]" : " [ ]";
            if (vista is ImageView imagen)
                linea += imagen.Imagen == null ? " [sin imagen]" : $" [imagen {imagen.Imagen.Ancho}x{imagen.Imagen.Alto}]";
            if (vista.Fondo != 0)
                linea += " {" + Anfitrion.Nombre("Drawable", vista.Fondo) + "}";
            if (!vista.Enabled)
                linea += " (deshabilitado)";
            return linea;
        }

        static string Fila(View fila)
        {
            var partes = new StringBuilder();
            void Recorrer(View vista)
            {
                if (vista.Visibility != ViewStates.Visible)
                    return;
                if (vista is TextView t)
                    partes.Append($" {Anfitrion.Nombre("Id", vista.Id)}=\"{t.Text}\"");
                if (vista is ViewGroup grupo)
                    for (var i = 0; i < grupo.ChildCount; i++)
                        Recorrer(grupo.GetChildAt(i));
            }
            Recorrer(fila);
            if (fila.Fondo != 0)
                partes.Append(" {" + Anfitrion.Nombre("Drawable", fila.Fondo) + "}");
            return partes.ToString();
        }
    }
}
