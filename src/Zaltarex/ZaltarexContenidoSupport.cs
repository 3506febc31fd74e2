using Android.Content;
using Android.Support.V4.App;
using Android.Util;
using Android.Widget;
using CalreTor;

namespace Zaltarex
{
    /// <summary>
    /// Variant without a sliding menu: it only swaps fragments and sets the title.
    /// </summary>
    public class ZaltarexContenidoSupport : FrameLayout, IZaltarexMenu
    {
        public ZaltarexContenidoSupport(Context context) : base(context) { }
        public ZaltarexContenidoSupport(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ZaltarexContenidoSupport(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        TextView TituloVentana { get { return FindViewById<TextView>(Resource.Id.contenido_titulo); } }

        /// <summary>
        /// Indica cual es el fragmento actual activo.
        /// </summary>
        public Fragment FragmentoActual { get; set; }

        /// <summary>
        /// Carga un fragmento con la transacción respectiva.
        /// </summary>
        /// <param name="transaccion">Transacción que ejecuta los cambios fragmento.</param>
        /// <param name="fragmento">Fragmento es el que se actualizara.</param>
        /// <param name="tituloVentana">Titulo de la ventana</param>
        public void CargarFragmento(FragmentTransaction transaccion, Fragment fragmento, string tituloVentana)
        {
            // If the type matches the current fragment, nothing happens and the transaction is
            // never committed.
            if (FragmentoActual != null && FragmentoActual.GetType().Equals(fragmento.GetType()))
                return;

            transaccion.Replace(Resource.Id.contenido_zaltarex, fragmento);
            // Committed at once, since there is no menu animation to wait for.
            transaccion.Commit();

            FragmentoActual = fragmento;
            TituloVentana.Text = tituloVentana;
        }
    }
}
