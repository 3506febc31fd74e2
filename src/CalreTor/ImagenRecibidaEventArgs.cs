/*
 * Event arguments carrying a single string property, RutaImagen.
 */
using System;

namespace CalreTor
{
    public class ImagenRecibidaEventArgs : EventArgs
    {
        public string RutaImagen { get; set; }
    }
}
