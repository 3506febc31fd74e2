/*
 * Shows a list of movements through MovimientosAdapter, using Elementos, which the creator must
 * set before the view is inflated.
 */
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Collections.Generic;
using Android.Support.V4.App;

namespace CalreTor {
	public class Movimientos : Fragment {

		public View ViewInterno {get;set;}

		public MenuPrincipal MenuPrincipal {
			get {
				return (MenuPrincipal) Activity;
			}
		}

		public ListView ListaMovimientos {
			get {
				return ViewInterno.FindViewById<ListView>(Resource.Id.listaMovimientos);
			}
		}

		public List<MovimientosElemento> Elementos { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			ViewInterno = inflater.Inflate(Resource.Layout.movimientos, container, false);
			// The adapter gets the elements and the activity's AppMultimarca flag before it is
			// attached to the list.
			var adapter = new MovimientosAdapter(Activity);
			adapter.CargarElementos(Elementos);
			adapter.AppMultimarca = MenuPrincipal.AppMultimarca;
			ListaMovimientos.Adapter = adapter;
			return ViewInterno;
		}
	}
}
