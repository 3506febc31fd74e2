/*
 * Shows a tools menu whose four buttons open the suggestions, password change, purchase report and
 * balance transfer screens in the activity's content container. Each handler builds a new fragment
 * and passes it, with a fresh transaction and a title, to CargarFragmento on the container found
 * through Contenido.
 */
namespace CalreTor
{
    using Android.OS;

    using Zaltarex;

    using Fragment = Android.Support.V4.App.Fragment;
    using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

    public class Herramientas : Fragment
    {
        /// <summary>
        /// Begins a new transaction on every read, so each handler commits through a transaction of
        /// its own.
        /// </summary>
        public FragmentTransaction Transaccion
        {
            get
            {
                return this.FragmentManager.BeginTransaction();
            }
        }


        /// <summary>
        /// Picks the container type by platform level: Honeycomb and later use ZaltarexContenido,
        /// older levels use ZaltarexContenidoSupport. Both are looked up by the same container id
        /// and used only through IZaltarexMenu.
        /// </summary>
        public IZaltarexMenu Contenido
        {
            get
            {
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
                {
                    return this.Activity.FindViewById<ZaltarexContenido>(Resource.Id.container);
                }

                return this.Activity.FindViewById<ZaltarexContenidoSupport>(Resource.Id.container);
            }
        }


        /// <summary>
        /// The button properties search ViewInterno on each access and only work after OnCreateView
        /// has inflated it.
        /// </summary>
        public Android.Widget.Button BotonReportarCompra
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonReportarCompra);
            }
        }


        public Android.Widget.Button BotonCambiarContraseña
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonCambiarContraseña);
            }
        }


        public Android.Widget.Button BotonSugerencias
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonSugerencias);
            }
        }


        public Android.Widget.Button BotonTraspaso
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonTraspaso);
            }
        }


        public Android.Views.View ViewInterno { get; set; }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            ViewInterno = inflater.Inflate(Resource.Layout.herramientas, container, false);

            // Handlers are attached after the inflate because the button properties read
            // ViewInterno.
            BotonReportarCompra.Click += BotonReportarCompra_Click;
            BotonCambiarContraseña.Click += BotonCambiarContraseña_Click;
            BotonSugerencias.Click += BotonSugerencias_Click;
            BotonTraspaso.Click += BotonTraspaso_Click;

            return ViewInterno;
        }


        /// <summary>
        /// A new fragment instance is created on each tap, so no field values carry over from an
        /// earlier visit to that screen.
        /// </summary>
        private void BotonSugerencias_Click(object sender, System.EventArgs e)
        {
            var f = new Sugerencias();
            Contenido.CargarFragmento(Transaccion, f, "Sugerencias");
        }


        private void BotonCambiarContraseña_Click(object sender, System.EventArgs e)
        {
            var f = new CambiarPassword();
            Contenido.CargarFragmento(Transaccion, f, "Cambiar contraseña");
        }


        private void BotonReportarCompra_Click(object sender, System.EventArgs e)
        {
            var f = new ReportarCompra();
            Contenido.CargarFragmento(Transaccion, f, "Reportar compra");
        }


        private void BotonTraspaso_Click(object sender, System.EventArgs e)
        {
            var f = new Traspaso();
            Contenido.CargarFragmento(Transaccion, f, "Traspasar saldo");
        }
    }
}
