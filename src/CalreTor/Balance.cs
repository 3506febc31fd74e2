/*
 * Shows a list of BalanceElemento items: OnCreateView inflates the balance layout and binds a
 * BalanceAdapter loaded with Elementos to the list view.
 */
namespace CalreTor
{
    using System.Collections.Generic;

    using Android.App;
    using Android.OS;
    using Android.Views;
    using Android.Widget;

    using Fragment = Android.Support.V4.App.Fragment;

    public class Balance : Fragment
    {
        public Android.Views.View ViewInterno { get; set; }


        public ListView ListaConceptos
        {
            get
            {
                return ViewInterno.FindViewById<ListView>(Resource.Id.balanceListaConceptos);
            }
        }

        public List<BalanceElemento> Elementos { get; set; }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            this.ViewInterno = inflater.Inflate(Resource.Layout.balance, container, false);

            // Elementos must be set before the view is created, because the adapter is filled once
            // here and nothing reloads it when the property changes later.
            var adapter = new BalanceAdapter(this.Activity);
            adapter.CargarElementos(this.Elementos);
            this.ListaConceptos.Adapter = adapter;

            return this.ViewInterno;
        }
    }
}
