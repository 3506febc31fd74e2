// Stand-in for Mono.Android's Android.App, Android.Content, Android.OS, Android.Net and Java.* (the members that
// CalreTor calls): activities, intents, dialogs and files behave as on the phone, with Anfitrion doing the system's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// Empty here; in Mono.Android, Dispose releases the object's Java peer.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }
        public File(File parent, string child) : this(parent.Path, child) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        /// <summary>
        /// Gives true when the folder already exists, where Java's mkdirs gives false.
        /// </summary>
        public bool Mkdirs() => Directory.CreateDirectory(Path).Exists;
    }
}

namespace Android
{
    public sealed class Resource
    {
        public sealed class Integer
        {
            public const int ConfigShortAnimTime = 17694720;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        public string Path { get; private set; }

        public static Uri FromFile(Java.IO.File file) => new Uri { Path = file.Path };
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object { }

    public interface IBinder { }

    public enum BuildVersionCodes { Honeycomb = 11 }

    public class Build
    {
        public class VERSION
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)Anfitrion.Sdk;
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        /// <summary>
        /// Ignores pid and kills no process; it only clears the activity stack and marks the app as
        /// ended.
        /// </summary>
        public static void KillProcess(int pid) => Anfitrion.Terminar();
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Anfitrion.RutaDatos, "sdcard");

        public static string DirectoryPictures => "Pictures";
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Mcc = 1, Mnc = 2, Locale = 4, Keyboard = 16, KeyboardHidden = 32, Orientation = 128, ScreenLayout = 256 }

    public enum PackageInfoFlags { MatchDefaultOnly = 65536 }

    public class ResolveInfo : Java.Lang.Object { }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Flags are ignored: there is one match exactly when an app was registered for the action.
        /// </summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) =>
            Anfitrion.Aplicaciones.ContainsKey(intent.Action) ? new List<ResolveInfo> { new ResolveInfo() } : new List<ResolveInfo>();
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        /// <summary>
        /// A fixed width of 480 pixels, with every other metric left at its default, unlike
        /// Android, which reports the real screen.
        /// </summary>
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { WidthPixels = 480 };

        public string GetString(int id) => Anfitrion.Texto(Anfitrion.Nombre("String", id));

        /// <summary>
        /// Only config_shortAnimTime is known, fixed at 200; any other id throws ArgumentException,
        /// where Android throws Resources.NotFoundException.
        /// </summary>
        public int GetInteger(int id) => id == Android.Resource.Integer.ConfigShortAnimTime ? 200 : throw new ArgumentException("Recurso desconocido " + id);
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        public virtual Resources Resources { get; } = new Resources();

        /// <summary>
        /// Only the input method service exists here; any other name gives null.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name == InputMethodService ? new InputMethodManager() : null;
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, Java.Lang.Object> _extras = new Dictionary<string, Java.Lang.Object>();

        public Intent(Context packageContext, Type type) { Tipo = type; }
        public Intent(string action) { Action = action; }

        internal Type Tipo { get; }
        public string Action { get; }

        public Intent PutExtra(string name, Java.Lang.Object value)
        {
            _extras[name] = value;
            return this;
        }

        public Java.Lang.Object GetParcelableExtra(string name) => _extras.TryGetValue(name, out var valor) ? valor : null;

        /// <summary>
        /// The Uri is dropped and nothing is stored, unlike Android.
        /// </summary>
        public Intent SetData(Android.Net.Uri data) => this;
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }

        public int Which { get; }
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        internal readonly List<Dialog> Dialogos = new List<Dialog>();

        public Activity()
        {
            Window = new Window { DecorView = new FrameLayout(this) };
        }

        public Window Window { get; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public PackageManager PackageManager { get; } = new PackageManager();
        public string Title => Anfitrion.Valor(GetType().GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().First().Label);

        public Java.IO.File FilesDir
        {
            get
            {
                var archivos = new Java.IO.File(Anfitrion.RutaDatos, "files");
                archivos.Mkdirs();
                return archivos;
            }
        }

        internal void Crear() => OnCreate(null);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnBackPressed() => Finish();

        public void SetContentView(int layoutResID)
        {
            ((ViewGroup)Window.DecorView).RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, (ViewGroup)Window.DecorView, true);
        }

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void StartActivity(Intent intent) => Anfitrion.Bucle.Post(_ => Anfitrion.Lanzar(this, intent), null);

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            var aplicacion = Anfitrion.Aplicaciones[intent.Action];
            // The registered handler runs on the loop instead of another app's activity, and the
            // result comes back with null data; an action with no handler throws
            // KeyNotFoundException here rather than ActivityNotFoundException.
            Anfitrion.Bucle.Post(_ => OnActivityResult(requestCode, aplicacion(intent), null), null);
        }

        /// <summary>
        /// Empty: no broadcast is sent.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
        }

        public void Finish()
        {
            Dialogos.Clear();
            Anfitrion.Quitar(this);
        }
    }

    public class Dialog : Java.Lang.Object
    {
        public Dialog(Context context) { Context = context; }

        public Context Context { get; }
        internal bool Cancelable = true;

        public void Show() => ((Activity)Context).Dialogos.Add(this);

        public void Dismiss() => ((Activity)Context).Dialogos.Remove(this);

        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        internal string Titulo, Mensaje, TextoAceptar;
        internal string[] Elementos;
        internal EventHandler<DialogClickEventArgs> AlElegir, AlAceptar;
        internal View Vista;

        protected AlertDialog(Context context) : base(context) { }

        internal void Elegir(int posicion)
        {
            Dismiss();
            AlElegir(this, new DialogClickEventArgs(posicion));
        }

        internal virtual void Aceptar()
        {
            Dismiss();
            AlAceptar?.Invoke(this, new DialogClickEventArgs(-1));
        }

        public class Builder
        {
            readonly AlertDialog _dialogo;

            public Builder(Context context) { _dialogo = new AlertDialog(context); }

            public Builder SetTitle(string title) { _dialogo.Titulo = title; return this; }
            public Builder SetMessage(string message) { _dialogo.Mensaje = message; return this; }
            public Builder SetView(View view) { _dialogo.Vista = view; return this; }
            public Builder SetCancelable(bool cancelable) { _dialogo.Cancelable = cancelable; return this; }

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                _dialogo.Elementos = items;
                _dialogo.AlElegir = handler;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _dialogo.TextoAceptar = text;
                _dialogo.AlAceptar = handler;
                return this;
            }

            public AlertDialog Create() => _dialogo;
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly EventHandler<DateSetEventArgs> _alFijar;
        internal DateTime Fecha;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            _alFijar = callBack;
            Fecha = new DateTime(year, monthOfYear + 1, dayOfMonth);
            TextoAceptar = "Aceptar";
        }

        internal override void Aceptar()
        {
            Dismiss();
            _alFijar(this, new DateSetEventArgs(Fecha));
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }

            public DateTime Date { get; }
        }
    }
}
