// Stand-in for the phone's own part (what Android does for the app): the app's resources, the activity stack,
// the main looper and the other apps; stubs/Dispositivo drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Empty in this stub, so no resource ids are refreshed; in Xamarin.Android this call
        /// updates the app's Resource id fields.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }

    internal static class Anfitrion
    {
        internal static Assembly Aplicacion;
        internal static int Sdk;
        internal static string RutaDatos;
        internal static BuclePrincipal Bucle;
        internal static readonly List<Activity> Actividades = new List<Activity>();
        internal static readonly Dictionary<string, Func<Intent, Result>> Aplicaciones = new Dictionary<string, Func<Intent, Result>>();
        internal static bool Terminada;
        static Dictionary<string, string> _textos;
        static Type _recurso;

        internal static void Iniciar(Assembly aplicacion, int sdk, string rutaDatos)
        {
            Aplicacion = aplicacion;
            _recurso = aplicacion.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            Sdk = sdk;
            RutaDatos = rutaDatos;
            Bucle = new BuclePrincipal();
            Actividades.Clear();
            Aplicaciones.Clear();
            Terminada = false;
            var strings = XDocument.Load(Recurso("values/strings.xml"));
            _textos = strings.Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
            var lanzador = aplicacion.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Bucle.Post(_ => Lanzar(null, new Intent(null, lanzador)), null);
        }

        internal static Stream Recurso(string nombre) => Aplicacion.GetManifestResourceStream(nombre);

        internal static Activity Actual => Actividades.LastOrDefault();

        static IEnumerable<FieldInfo> Constantes(string clase) => _recurso.GetNestedType(clase).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral);

        internal static string Nombre(string clase, int id) => Constantes(clase).FirstOrDefault(f => (int)f.GetRawConstantValue() == id)?.Name;

        internal static int Id(string clase, string nombre) => (int)Constantes(clase).First(f => f.Name == nombre).GetRawConstantValue();

        internal static string Texto(string nombre) => _textos[nombre];

        internal static string Valor(string valor)
        {
            if (valor != null && valor.StartsWith("@string/"))
                return Texto(valor.Substring(8));
            return valor;
        }

        internal static void Lanzar(Activity origen, Intent intent)
        {
            var actividad = (Activity)Activator.CreateInstance(intent.Tipo);
            Actividades.Add(actividad);
            // Only OnCreate runs, with a null bundle, where Android would also call OnStart and
            // OnResume; a NoHistory activity is finished right after it starts another, while
            // Android finishes it when the user leaves it.
            actividad.Crear();
            if (origen != null && origen.GetType().GetCustomAttribute<ActivityAttribute>().NoHistory)
                origen.Finish();
        }

        internal static void Quitar(Activity actividad)
        {
            Actividades.Remove(actividad);
        }

        internal static void Terminar()
        {
            Actividades.Clear();
            Terminada = true;
        }
    }

    internal class BuclePrincipal : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> _cola = new Queue<(SendOrPostCallback, object)>();
        readonly object _cerrojo = new object();
        int _pendientes;

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_cerrojo)
            {
                _cola.Enqueue((d, state));
                Monitor.PulseAll(_cerrojo);
            }
        }

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override void OperationStarted()
        {
            lock (_cerrojo)
                _pendientes++;
        }

        public override void OperationCompleted()
        {
            lock (_cerrojo)
            {
                _pendientes--;
                Monitor.PulseAll(_cerrojo);
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        internal bool Ejecutar(bool esperar, TimeSpan limite)
        {
            var anterior = Current;
            SetSynchronizationContext(this);
            var fin = DateTime.UtcNow + limite;
            try
            {
                while (true)
                {
                    (SendOrPostCallback, object) siguiente;
                    lock (_cerrojo)
                    {
                        while (_cola.Count == 0)
                        {
                            if (!esperar || _pendientes == 0)
                                return true;
                            var restante = fin - DateTime.UtcNow;
                            if (restante <= TimeSpan.Zero || !Monitor.Wait(_cerrojo, restante))
                                return false;
                        }
                        siguiente = _cola.Dequeue();
                    }
                    siguiente.Item1(siguiente.Item2);
                }
            }
            finally
            {
                SetSynchronizationContext(anterior);
            }
        }
    }
}
