/*
 * Shows confirmation rows of concept/value pairs, each row tinted with a background drawable that
 * depends on a carrier name. CargarElementos supplies the rows. CargarMarca sets the name and a
 * single-brand flag. GetView then binds the texts and applies the drawable that ObtenerIdRecurso
 * picks. The background comes only from adapter state and not from the position, so every row gets
 * the same one. ConfirmarRecargaElemento is a plain property bag filled by callers, unlike the
 * other element types, which read a Registro.
 */
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zaltarex.JSon;
using System;
using System.Collections.Generic;

namespace CalreTor
{
    public class ConfirmarRecargaAdapter : BaseAdapter
    {
        private string _marca;
        /// <summary>
        /// While true, ObtenerIdRecurso ignores _marca and always returns the generic background.
        /// </summary>
        private bool _unicaMarca = false;
        private List<ConfirmarRecargaElemento> _elementos;
        private Android.Support.V4.App.FragmentActivity _activity;

        public ConfirmarRecargaAdapter(FragmentActivity activity) : base()
        {
            _activity = activity;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            View row = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ElementoConfirmarRecarga, parent, false);

            TextView lbConcepto = row.FindViewById<TextView>(Resource.Id.lblConcepto);
            TextView lblValor = row.FindViewById<TextView>(Resource.Id.lblValor);
            
            lbConcepto.Text = _elementos[position].Concepto;
            lblValor.Text = _elementos[position].Valor;
            // The background is set on every bind, recycled rows included, so a reused row picks
            // up the current brand rather than keeping an old one.
            row.SetBackgroundResource(ObtenerIdRecurso());

            return row;
        }

        public override int Count
        {
            get
            {
                if (_elementos == null)
                    return 0;
                return _elementos.Count;
            }
        }

        public void CargarElementos(List<ConfirmarRecargaElemento> elementos)
        {
            _elementos = elementos;
        }

        /// <summary>
        /// Maps the brand to a drawable with a case-sensitive string match. For example, "Movistar"
        /// with the flag false yields the Movistar drawable, while "movistar", null or any unlisted
        /// name falls to the generic one.
        /// </summary>
        private int ObtenerIdRecurso()
        {
            if(_unicaMarca)
            {
                return Resource.Drawable.bg_item_confirmar_recarga;
            }
            else
            {
                switch(_marca)
                {
                    case "Telcel":
                        return Resource.Drawable.bg_item_confirmar_recarga_telcel;
                    case "Movistar":
                        return Resource.Drawable.bg_item_confirmar_recarga_movistar;
                    case "Iusacell":
                        return Resource.Drawable.bg_item_confirmar_recarga_iusacell;
                    case "Unefon":
                        return Resource.Drawable.bg_item_confirmar_recarga_unefon;
                    case "Nextel":
                        return Resource.Drawable.bg_item_confirmar_recarga_nextel;
                    default:
                        return Resource.Drawable.bg_item_confirmar_recarga;
                }
            }
        }

        /// <summary>
        /// Both values are only read during later GetView calls, so rows already drawn keep their
        /// old background until the list redraws.
        /// </summary>
        public void CargarMarca(string marca, bool unica)
        {
            _unicaMarca = unica;
            _marca = marca;
        }
    }

    public class ConfirmarRecargaElemento
    {
        public string Concepto { get; set; }
        public string Valor { get; set; }
    }
}
