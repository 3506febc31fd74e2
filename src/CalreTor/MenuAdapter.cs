/*
 * Shows a list of MenuElemento items in an Android list view. CargarElementos must supply the list
 * before the view asks for Count, GetItemId or GetView, because all three index into it. Each row
 * is inflated from the MenuBasico layout, or reuses convertView, and shows the element's Nombre.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using CalreTor;
using Android.Support.V4.App;

namespace CalreTor
{
    public class MenuAdapter : BaseAdapter
    {
        List<MenuElemento> _elementos;
        private FragmentActivity _activity;

        public MenuAdapter(FragmentActivity activity)
        {
            _activity = activity;
        }

        public void CargarElementos(List<MenuElemento> pElementos)
        {
            _elementos = pElementos;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // No object is returned for any position; a row's data is reached only by its
            // position, through GetItemId and GetView.
            return null;
        }

        public override long GetItemId(int position)
        {
            return _elementos[position].Id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reusing convertView avoids inflating a new row on every scroll; passing false leaves
            // the inflated view unattached so the list can add it itself.
            View view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.MenuBasico, parent, false);

            TextView tvnombre = view.FindViewById<TextView>(Resource.Id.menu_basico_etiqueta);

            tvnombre.Text = _elementos[position].Nombre;

            return view;
        }

        public override int Count
        {
            get 
            {
                return _elementos.Count;
            }
        }
    }

    public class MenuElemento
    {
        public long Id { get; set; }
        public string Nombre { get; set; }
        public string Funcion { get; set; }
    }
}
