// Stand-in for Xamarin.Android.Support.v4 (Android.Support.V4.App, .Widget, .View): the members that CalreTor calls.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class FragmentActivity : Activity
    {
        FragmentManager _administrador;

        public FragmentManager SupportFragmentManager => _administrador ?? (_administrador = new FragmentManager(this));
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal FragmentManager(FragmentActivity actividad) { Actividad = actividad; }

        internal FragmentActivity Actividad { get; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly List<(int, Fragment)> _reemplazos = new List<(int, Fragment)>();

        internal FragmentTransaction(FragmentManager administrador) { Administrador = administrador; }

        internal FragmentManager Administrador { get; }

        public bool IsEmpty => _reemplazos.Count == 0;

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _reemplazos.Add((containerViewId, fragment));
            return this;
        }

        /// <summary>
        /// Runs every replacement at once and returns 0; Android commits later on the main thread
        /// and returns a negative number when the transaction was not added to the back stack.
        /// </summary>
        public int Commit()
        {
            foreach (var (contenedorId, fragmento) in _reemplazos)
            {
                fragmento.Adjuntar(Administrador);
                var contenedor = (ViewGroup)Administrador.Actividad.FindViewById(contenedorId);
                var vista = fragmento.OnCreateView(Administrador.Actividad.LayoutInflater, contenedor, null);
                contenedor.RemoveAllViews();
                contenedor.AddView(vista);
            }
            _reemplazos.Clear();
            return 0;
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; private set; }
        public FragmentManager FragmentManager { get; private set; }
        public Resources Resources => Activity?.Resources;

        internal void Adjuntar(FragmentManager administrador)
        {
            FragmentManager = administrador;
            Activity = administrador.Actividad;
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    public class DialogFragment : Fragment
    {
        public bool Cancelable { get; set; } = true;
        public Dialog Dialog { get; private set; }

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        /// <summary>
        /// The dialog is shown at once without the transaction being committed, and the tag is
        /// ignored.
        /// </summary>
        public int Show(FragmentTransaction transaction, string tag)
        {
            Adjuntar(transaction.Administrador);
            Dialog = OnCreateDialog(null);
            Dialog.Cancelable = Cancelable;
            Dialog.Show();
            return 0;
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public override void AddView(View child)
        {
            if (child.Atributos?["layout_gravity"] != null)
                child.Visibility = ViewStates.Gone;
            base.AddView(child);
        }

        public bool IsDrawerOpen(View drawerView) => drawerView.Visibility == ViewStates.Visible;

        public void OpenDrawer(View drawerView) => drawerView.Visibility = ViewStates.Visible;

        public void CloseDrawer(View drawerView) => drawerView.Visibility = ViewStates.Gone;
    }
}

namespace Android.Support.V4.View { internal class Espacio { } }
