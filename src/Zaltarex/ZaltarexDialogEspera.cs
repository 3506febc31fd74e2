/*
 * A DialogFragment that shows the wait layout with the text in Mensaje.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using CalreTor;
using Android.Widget;
using Java.Lang;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using DialogFragment = Android.Support.V4.App.DialogFragment;

namespace Zaltarex
{
    public class ZaltarexDialogEspera : DialogFragment
    {
        private View _vistaEspera;

        public string Mensaje { get; set; }

        /// <summary>
        /// Valid only after OnCreateDialog has inflated _vistaEspera; before that it throws.
        /// </summary>
        public TextView TextoMensaje => _vistaEspera.FindViewById<TextView>(Resource.Id.mensaje_espera);

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            _vistaEspera = Activity.LayoutInflater.Inflate(Resource.Layout.dialogo_espera, null);
            // Mensaje is copied into the view at build time, so changes made after showing are not
            // displayed.
            TextoMensaje.Text = Mensaje;

            var builder = new AlertDialog.Builder(Activity);
            builder.SetView(_vistaEspera);
            
            return builder.Create();
        }
    }
}
