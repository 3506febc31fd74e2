/*
 * A DialogFragment that shows a titled message with a single accept button, passing the click to
 * the AceptarClick callback when one is set.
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
    public class ZaltarexAlertDialog : DialogFragment
    {
        public string Mensaje { get; set; }

        public delegate void AceptarClickDelegate(object sender, DialogClickEventArgs e);

        public AceptarClickDelegate AceptarClick { get; set; }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var builder = new AlertDialog.Builder(Activity);
            // Mensaje and AceptarClick are read when the dialog is built, so they must be set
            // before Show.
            builder.SetTitle("Aviso").SetMessage(Mensaje).SetPositiveButton("Aceptar", AceptarClickFunction);

            return builder.Create();
        }

        void AceptarClickFunction(object sender, DialogClickEventArgs e)
        {
            if (AceptarClick != null)
                AceptarClick(sender, e);
        }
    }
}
