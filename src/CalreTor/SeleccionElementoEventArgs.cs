/*
 * Carries the string of the chosen entry, which ZaltarexDialogLista fills in when a row is
 * clicked.
 */
using System;

namespace CalreTor
{
    public class SeleccionElementoEventArgs : EventArgs
    {
        public string ElementoSeleccionado { get; set; }
    }
}
