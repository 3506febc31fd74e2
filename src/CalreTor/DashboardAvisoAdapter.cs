/*
 * Lists dashboard notices, one text line per row, each taken from the "Aviso" key of a Registro.
 * CargarElementos stores the list. Count then reports its size, or 0 before loading, and GetView
 * inflates or reuses a row and writes the notice into it. GetItem and GetItemId return null and 0
 * for every position.
 */
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Zaltarex.JSon;
using System;
using System.Collections.Generic;

namespace CalreTor
{
    public class DashboardAvisoAdapter : BaseAdapter
    {
        private List<DashboardAvisoElemento> _elementos;
        private FragmentActivity _activity;

        public DashboardAvisoAdapter(FragmentActivity activity)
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

        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            // Reuses convertView when the list offers one, so inflation happens only for rows not
            // yet created.
            View row = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.ElementoDashboardAviso, parent, false);
            
            TextView lblAviso = row.FindViewById<TextView>(Resource.Id.lblAviso);
            lblAviso.Text = _elementos[position].Aviso;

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
        /// Stores the reference without copying or notifying, so changes appear after the list is
        /// refreshed.
        /// </summary>
        public void CargarElementos(List<DashboardAvisoElemento> elementos)
        {
            _elementos = elementos;
        }
    }

    public class DashboardAvisoElemento
    {
        public string Aviso { get; set; }

        public DashboardAvisoElemento(Registro registro)
        {
            Aviso = registro["Aviso"];
        }
    }
}
