/*
 * Host contract: it holds the current fragment and loads another with a title.
 */
using Android.Support.V4.App;

namespace Zaltarex
{
    public interface IZaltarexMenu
    {
        Fragment FragmentoActual { get; set; }
        void CargarFragmento(FragmentTransaction transaccion, Fragment fragmento, string tituloVentana);
    }
}
