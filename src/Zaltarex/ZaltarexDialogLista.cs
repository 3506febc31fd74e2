/*
 * Shows a titled list dialog of the strings in Elementos and reports the tapped one through the
 * SeleccionElemento event. Titulo and Elementos must be set before the dialog is created, because
 * OnCreateDialog reads them.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using CalreTor;

namespace Zaltarex
{
    public class ZaltarexDialogLista : Android.Support.V4.App.DialogFragment
    {
        public string[] Elementos { get; set; }
        public string Titulo { get; set; }

        public delegate void SeleccionElementoHandler(Object sender, SeleccionElementoEventArgs args);
        public event SeleccionElementoHandler SeleccionElemento;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(Activity);
            builder.SetTitle(Titulo).SetItems(Elementos, SeleccionElementoClick);
            return builder.Create();
        }

        private void SeleccionElementoClick(object sender, DialogClickEventArgs e)
        {
            // e.Which is the tapped row's index into the same Elementos array the dialog was built
            // from.
            OnSeleccionElemento(new SeleccionElementoEventArgs() { ElementoSeleccionado = Elementos[e.Which] });
        }

        protected virtual void OnSeleccionElemento(SeleccionElementoEventArgs e)
        {
            // The null check skips raising the event when no handler is subscribed.
            if (SeleccionElemento != null)
            {
                SeleccionElemento(this, e);
            }
        }
    }

}
