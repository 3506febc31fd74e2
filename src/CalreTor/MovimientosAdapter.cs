/*
 * Feeds a list view with movement rows. CargarElementos swaps in a list of MovimientosElemento,
 * and Count and GetItemId read from it. GetView fills a recycled or new row with six texts and a
 * background picked by ObtenerIdRecurso. MovimientosElemento turns one response record into those
 * display strings.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace CalreTor
{
	class MovimientosAdapter : BaseAdapter
	{
		/// <summary>
		/// Holds the caller's list itself, not a copy, so later edits to that list show up in the
		/// rows.
		/// </summary>
		private List<MovimientosElemento> _elementos;
		private FragmentActivity _activity;
		public bool AppMultimarca { get; set; }

		private void CargarElementos()
		{
			CargarElementos(new List<MovimientosElemento>());
		}

		public void CargarElementos(List<MovimientosElemento> elementos)
		{
			_elementos = elementos;
		}

		/// <summary>
		/// Starting from an empty list keeps Count at zero until real data is loaded.
		/// </summary>
		public MovimientosAdapter(FragmentActivity activity)
		{
			_activity = activity;
			CargarElementos();
		}

		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			return _elementos[position].Id;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Reusing convertView avoids inflating a row on every scroll, and attachToRoot false
			// leaves attaching to the list. Every text and the background are rewritten below, so
			// a recycled row keeps nothing from its previous item.
			var view = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.MovimientosItem, parent, false);
			var jTipo = view.FindViewById<TextView>(Resource.Id.textoTipo);
			var jEstado = view.FindViewById<TextView>(Resource.Id.textoEstado);
			var jTransaccion = view.FindViewById<TextView>(Resource.Id.textoTransaccion);
			var jImporte = view.FindViewById<TextView>(Resource.Id.textoImporte);
			var jFecha = view.FindViewById<TextView>(Resource.Id.textoFecha);
			var jFolio = view.FindViewById<TextView>(Resource.Id.textoFolio);
			jTipo.Text = _elementos[position].Tipo;
			jEstado.Text = _elementos[position].Estado;
			jTransaccion.Text = _elementos[position].Transaccion;
			jImporte.Text = _elementos[position].Importe;
			jFecha.Text = _elementos[position].Fecha;
			jFolio.Text = _elementos[position].Folio;
			view.SetBackgroundResource(ObtenerIdRecurso(_elementos[position].Marca));
			return view;
		}

		public override int Count
		{
			get
			{
				// A null list, as from CargarElementos(null), reports zero rows instead of
				// throwing.
				return _elementos == null ? 0 : _elementos.Count;
			}
		}

		private int ObtenerIdRecurso(string marca)
		{
			// With multibrand off, every row gets the default selector whatever its Marca.
			if (!AppMultimarca)
			{
				return Resource.Drawable.selector_item_movimientos;
			}

			// Five exact, case-sensitive brand strings pick a coloured selector. An unknown or
			// null brand falls to the default.
			switch (marca)
			{
				case "Telcel":
					return Resource.Drawable.selector_item_movimientos_azul;
				case "Movistar":
					return Resource.Drawable.selector_item_movimientos_verde;
				case "Iusacell":
					return Resource.Drawable.selector_item_movimientos_rojo;
				case "Unefon":
					return Resource.Drawable.selector_item_movimientos_amarillo;
				case "Nextel":
					return Resource.Drawable.selector_item_movimientos_naranja;
				default:
					return Resource.Drawable.selector_item_movimientos;
			}
		}
	}

	public class MovimientosElemento
	{
		/// <summary>
		/// Folio and Fecha get their label prefixes here, so the adapter shows every value as
		/// stored.
		/// </summary>
		public MovimientosElemento(Zaltarex.JSon.Registro registro)
		{
			Id = Convert.ToInt32(registro["Id"]);
			Tipo = registro["Tipo"];
			Folio = "Folio: " + registro["Folio"];
			Transaccion = registro["Transacción"];
			Importe = registro["Importe"];
			Fecha = "Fecha: " + registro["Fecha"];
			Estado = registro["Estado"];
			Marca = registro["Marca"];
		}
		public int Id { get; set; }
		public string Tipo { get; set; }
		public string Folio { get; set; }
		public string Transaccion { get; set; }
		public string Importe { get; set; }
		public string Fecha { get; set; }
		public string Estado { get; set; }
		public string Marca { get; set; }
	}
}
