// Stand-in for Mono.Android's views (Android.Views, Android.Widget, Android.Util, Android.Animation, Android.Graphics):
// the members that CalreTor calls; LayoutInflater builds the views from the app's layout files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Util
{
    public interface IAttributeSet { }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
    }

    internal class Atributos : IAttributeSet
    {
        readonly XElement _elemento;

        internal Atributos(XElement elemento) { _elemento = elemento; }

        internal string this[string nombre] => (string)_elemento.Attributes().FirstOrDefault(a => a.Name.LocalName == nombre);
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Gone = 8 }

    [Flags]
    public enum SoftInput { AdjustPan = 32 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }

    public enum MetaKeyStates { None = 0 }

    public class Window
    {
        public View DecorView { get; internal set; }
    }

    public class View : Java.Lang.Object
    {
        internal int Fondo;
        int _izquierda;

        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            var atributos = (Atributos)attrs;
            Atributos = atributos;
            var id = atributos["id"];
            if (id != null)
                Id = Anfitrion.Id("Id", id.Substring(id.IndexOf('/') + 1));
            Visibility = Enum.Parse<ViewStates>(atributos["visibility"] ?? "visible", true);
            Enabled = atributos["enabled"] != "false";
            Width = Medida(atributos["layout_width"]);
            Height = Medida(atributos["layout_height"]);
        }

        public View(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

        /// <summary>
        /// Width and Height take the number of a dp value unscaled ("48dp" gives 48) and 0 for
        /// anything else; in Android they are the laid-out size in pixels.
        /// </summary>
        static int Medida(string valor) => valor != null && valor.EndsWith("dp") ? int.Parse(valor.Substring(0, valor.Length - 2)) : 0;

        internal Atributos Atributos { get; }
        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public int Width { get; }
        public int Height { get; }
        public Resources Resources => Context.Resources;
        /// <summary>
        /// Always null here; in Android a view attached to a window returns that window's token.
        /// </summary>
        public IBinder WindowToken => null;

        public event EventHandler Click;

        internal virtual void Tocar() => Click?.Invoke(this, EventArgs.Empty);

        public View FindViewById(int id) => Buscar(id);

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        internal virtual View Buscar(int id) => Id == id ? this : null;

        public void OffsetLeftAndRight(int offset) => _izquierda += offset;

        /// <summary>
        /// Does nothing here; in Android it schedules the view to be drawn again.
        /// </summary>
        public void Invalidate()
        {
        }

        public void SetBackgroundResource(int resid) => Fondo = resid;

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual bool DispatchTouchEvent(MotionEvent e) => OnTouchEvent(e);
    }

    public class ViewGroup : View
    {
        readonly List<View> _hijos = new List<View>();
        bool _tocando;

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public int ChildCount => _hijos.Count;

        public View GetChildAt(int index) => _hijos[index];

        public virtual void AddView(View child) => _hijos.Add(child);

        public void RemoveAllViews() => _hijos.Clear();

        internal override View Buscar(int id) => base.Buscar(id) ?? _hijos.Select(h => h.Buscar(id)).FirstOrDefault(v => v != null);

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        /// <summary>
        /// Unlike Android, events never reach child views and the result of OnInterceptTouchEvent
        /// is ignored; the group's own OnTouchEvent gets the rest of a gesture only if it returned
        /// true for Down.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            if (ev.Action != MotionEventActions.Down)
                return _tocando && OnTouchEvent(ev);
            OnInterceptTouchEvent(ev);
            _tocando = OnTouchEvent(ev);
            return _tocando;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context _contexto;

        internal LayoutInflater(Context contexto) { _contexto = contexto; }

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var nombre = Anfitrion.Nombre("Layout", resource);
            var vista = Crear(XDocument.Load(Anfitrion.Recurso("layout/" + nombre + ".xml")).Root);
            if (root == null || !attachToRoot)
                return vista;
            root.AddView(vista);
            return root;
        }

        View Crear(XElement elemento)
        {
            var nombre = elemento.Name.LocalName;
            var tipo = Anfitrion.Aplicacion.GetType(nombre)
                ?? typeof(View).Assembly.GetTypes().First(t => string.Equals(t.FullName, nombre, StringComparison.OrdinalIgnoreCase) || t.FullName == "Android.Widget." + nombre);
            var vista = (View)Activator.CreateInstance(tipo, _contexto, new Atributos(elemento));
            foreach (var hijo in elemento.Elements())
                ((ViewGroup)vista).AddView(Crear(hijo));
            return vista;
        }
    }

    public class MotionEvent : Java.Lang.Object
    {
        float _x, _y;

        public MotionEventActions Action { get; private set; }
        public long EventTime { get; private set; }
        /// <summary>
        /// Each event here holds a single pointer and no history, and GetHistoricalX returns the
        /// current x for any position.
        /// </summary>
        public int PointerCount => 1;
        public int HistorySize => 0;

        public float GetX() => _x;
        public float GetY() => _y;
        public float GetHistoricalX(int pos) => _x;

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState) =>
            new MotionEvent { Action = action, EventTime = eventTime, _x = x, _y = y };
    }

    public class VelocityTracker : Java.Lang.Object
    {
        readonly List<MotionEvent> _movimientos = new List<MotionEvent>();

        public float XVelocity { get; private set; }

        public static VelocityTracker Obtain() => new VelocityTracker();

        public void AddMovement(MotionEvent e) => _movimientos.Add(e);

        public void Recycle() => _movimientos.Clear();

        /// <summary>
        /// Velocity is the straight line from first to last movement: x 0 at 0 ms to x 100 at 200
        /// ms with units 1000 gives 500; with no movements First throws, where Android gives zero.
        /// </summary>
        public void ComputeCurrentVelocity(int units, float maxVelocity)
        {
            var primero = _movimientos.First();
            var ultimo = _movimientos.Last();
            var tiempo = Math.Max(1, ultimo.EventTime - primero.EventTime);
            var velocidad = (ultimo.GetX() - primero.GetX()) * units / tiempo;
            XVelocity = Math.Clamp(velocidad, -maxVelocity, maxVelocity);
        }
    }

    public class ViewConfiguration : Java.Lang.Object
    {
        public int ScaledTouchSlop => 8;
        public int ScaledPagingTouchSlop => 16;
        public int ScaledMinimumFlingVelocity => 50;
        public int ScaledMaximumFlingVelocity => 8000;

        public static ViewConfiguration Get(Context context) => new ViewConfiguration();
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsAcceptingText => false;

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => false;
    }
}

namespace Android.Widget
{
    using Android.Graphics;
    using Android.Views;

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class TextView : View
    {
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Text = Anfitrion.Valor(((Atributos)attrs)["text"]) ?? "";
        }

        public string Text { get; set; }
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CheckBox : Button
    {
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public bool Checked { get; set; }

        internal override void Tocar()
        {
            Checked = !Checked;
            base.Tocar();
        }
    }

    public class ImageView : View
    {
        internal Bitmap Imagen;

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SetImageBitmap(Bitmap bm) => Imagen = bm;
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        internal void ElegirFila(int posicion) => ItemClick?.Invoke(this, new ItemClickEventArgs(posicion));

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }

            public int Position { get; }
        }
    }

    public class ListView : AdapterView
    {
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public BaseAdapter Adapter { get; set; }
    }
}

namespace Android.Animation
{
    public interface ITimeInterpolator
    {
        float GetInterpolation(float input);
    }

    public class ValueAnimator : Java.Lang.Object
    {
        int _final;
        bool _iniciado, _terminado;

        public object AnimatedValue { get; private set; }

        public event EventHandler<AnimatorUpdateEventArgs> Update;
        public event EventHandler AnimationEnd;

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { _final = values.Last(), AnimatedValue = values.First() };

        public void SetInterpolator(ITimeInterpolator value)
        {
        }

        public ValueAnimator SetDuration(long duration) => this;

        /// <summary>
        /// Start jumps straight to the last value in one posted step, raising Update once and then
        /// AnimationEnd; duration and interpolator are ignored, where Android raises Update on each
        /// frame.
        /// </summary>
        public void Start()
        {
            _iniciado = true;
            Anfitrion.Bucle.Post(_ =>
            {
                if (_terminado)
                    return;
                AnimatedValue = _final;
                Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
                Terminar();
            }, null);
        }

        void Terminar()
        {
            _terminado = true;
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel()
        {
            if (_iniciado && !_terminado)
                Terminar();
        }

        public void RemoveAllListeners() => AnimationEnd = null;

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }

            public ValueAnimator Animation { get; }
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        int _argb;

        public static Color Black => Argb(255, 0, 0, 0);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color { _argb = alpha << 24 | red << 16 | green << 8 | blue };

        public int ToArgb() => _argb;
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
        public bool AntiAlias { get; set; }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal int Ancho, Alto;
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        /// <summary>
        /// Reads only the width and height from fixed header bytes and decodes no pixels;
        /// InSampleSize divides as given, so 3 on 3000 gives 1000, where Android rounds it down to
        /// a power of two.
        /// </summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            var cabecera = new byte[24];
            using (var archivo = File.OpenRead(pathName))
                archivo.ReadExactly(cabecera);
            opts.OutWidth = cabecera[16] << 24 | cabecera[17] << 16 | cabecera[18] << 8 | cabecera[19];
            opts.OutHeight = cabecera[20] << 24 | cabecera[21] << 16 | cabecera[22] << 8 | cabecera[23];
            if (opts.InJustDecodeBounds)
                return null;
            var muestra = Math.Max(1, opts.InSampleSize);
            return new Bitmap { Ancho = opts.OutWidth / muestra, Alto = opts.OutHeight / muestra };
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class GradientDrawable : Java.Lang.Object
    {
        public enum Orientation { RightLeft }

        public GradientDrawable(Orientation orientation, int[] colors)
        {
        }
    }
}

namespace Android.Graphics.Drawables.Shapes { internal class Espacio { } }
namespace Android.Text { internal class Espacio { } }
namespace Android.Text.Style { internal class Espacio { } }
