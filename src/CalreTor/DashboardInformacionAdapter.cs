/*
 * Shows dashboard information rows, each with a concept label and a value label, built from
 * Registro records under the keys "Concepto" and "Valor". A list passed to CargarElementos drives
 * everything else. Count returns its length, or 0 while none is loaded, and GetView binds the
 * entry at the requested position into a reused or newly inflated row. GetItem and GetItemId give
 * null and 0 for all positions.
 */
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zaltarex.JSon;
using System;
using System.Collections.Generic;

namespace CalreTor
{
    class DashboardInformacionAdapter : BaseAdapter
    {
        private List<DashboardInformacionElemento> _elementos;
        private FragmentActivity _activity;

        public DashboardInformacionAdapter(FragmentActivity activity)
            : base()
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

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Only inflates when convertView is null, so scrolling rebinds existing rows instead
            // of building new ones.
            View row = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ElementoDashboardInformacion, parent, false);

            TextView lbConcepto = row.FindViewById<TextView>(Resource.Id.lblConcepto);
            TextView lblValor = row.FindViewById<TextView>(Resource.Id.lblValor);

            lbConcepto.Text = _elementos[position].Concepto;
            lblValor.Text = _elementos[position].Valor;
            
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

        /// <summary>
        /// The adapter holds the caller's list itself, not a copy, and does not ask the list view
        /// to redraw.
        /// </summary>
        public void CargarElementos(List<DashboardInformacionElemento> elementos)
        {
            _elementos = elementos;
        }
    }

    public class DashboardInformacionElemento
    {
        public string Concepto { get; set; }
        public string Valor { get; set; }

        /// <summary>
        /// Copies both values once at construction, so later changes to the Registro do not reach
        /// this element.
        /// </summary>
        public DashboardInformacionElemento(Registro registro)
        {
            Concepto = registro["Concepto"];
            Valor = registro["Valor"];
        }
    }
}
