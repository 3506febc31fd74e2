/*
 * Shows a date picker starting at FechaInicial and raises SeleccionElemento with the chosen date
 * as a short date string.
 */
using System;
using Android.App;
using Android.OS;
using DialogFragment = Android.Support.V4.App.DialogFragment;
using CalreTor;

namespace Zaltarex
{
    public class ZaltarexDialogFecha : DialogFragment
    {
        public DateTime FechaInicial { get; set; }

        public delegate void SeleccionElementoHandler(object sender, SeleccionElementoEventArgs args);

        public event SeleccionElementoHandler SeleccionElemento;

        protected virtual void OnSeleccionElemento(SeleccionElementoEventArgs e)
        {
            var handler = SeleccionElemento;
            if (handler != null)
                handler(this, e);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // The picker counts months from zero, so one is subtracted: a FechaInicial in March
            // passes 2.
            return new DatePickerDialog(Activity, ElementoSeleccionado, FechaInicial.Year, FechaInicial.Month - 1, FechaInicial.Day);
        }

        void ElementoSeleccionado (object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // ToShortDateString follows the current culture, so subscribers get text whose format
            // depends on the device settings.
            var elementoSeleccionado = new SeleccionElementoEventArgs { ElementoSeleccionado = e.Date.ToShortDateString() };
            OnSeleccionElemento(elementoSeleccionado);
        }
    }
}
