/*
 * Binds deposit records to rows of a list view. Each DepositoElemento is built from a Registro by
 * fixed column names. DepositoAdapter fills six text views per row from it, reusing a recycled row
 * when the list supplies one. BancosId is a plain id and name pair.
 */
using System;
using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Widget;
using Android.Views;
using Android.App;
using Zaltarex.JSon;

namespace CalreTor {
	public class DepositoAdapter : BaseAdapter {
		FragmentActivity _activity;
		/// <summary>
		/// Starts empty so Count is zero before CargarElementos. That method stores the caller's
		/// list itself, not a copy.
		/// </summary>
		List<DepositoElemento> _elementos = new List<DepositoElemento>();

		public DepositoAdapter(FragmentActivity activity) {
			_activity = activity;
		}

		public void CargarElementos(List<DepositoElemento> elementos) {
			_elementos = elementos;
		}

		public override Java.Lang.Object GetItem(int position) {
			return null;
		}

		public override long GetItemId(int position) {
			// The row id is the record's numeric Id column.
			return _elementos[position].Id;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) {
			// A recycled row already contains the six text views, so only their text is replaced.
			var item = convertView ?? _activity.LayoutInflater.Inflate(Resource.Layout.depositoitem, parent, false);
			var textViewFecha = item.FindViewById<TextView>(Resource.Id.textViewFechaDeposito);
			var textViewBanco = item.FindViewById<TextView>(Resource.Id.textViewBanco);
			var textViewMovimiento = item.FindViewById<TextView>(Resource.Id.textViewMovimiento);
			var textViewImporte = item.FindViewById<TextView>(Resource.Id.textViewImporte);
			var textViewNotaDeposito = item.FindViewById<TextView>(Resource.Id.textViewNotaDeposito);
			var textViewEstado = item.FindViewById<TextView>(Resource.Id.textViewEstado);

			textViewFecha.Text = $"Fecha: {_elementos[position].FechaDeposito}";
			textViewBanco.Text = _elementos[position].Banco;
			textViewMovimiento.Text = _elementos[position].Movimiento;
			textViewImporte.Text = _elementos[position].Importe;
			textViewNotaDeposito.Text = $"Nota: {_elementos[position].NotaDeposito}";
			textViewEstado.Text = _elementos[position].Estado;

			return item;
		}

		public override int Count {
			get {
				return _elementos.Count;
			}
		}

	}

	public class DepositoElemento {
		public DepositoElemento(Registro registro) {
			// Convert.ToInt32 throws if the Id column is not numeric. The other columns are read
			// as text, with keys exactly as written, spaces included.
			Id = Convert.ToInt32(registro["Id"]);
			FechaDeposito = registro["Fecha Deposito"];
			Banco = registro["Banco"];
			Movimiento = registro["Movimiento"];
			Importe = registro["Importe"];
			NotaDeposito = registro["Nota Deposito"];
			Estado = registro["Estado"];
		}

		public int Id { get; set; }
		public string FechaDeposito { get; set; }
		public string Banco { get; set; }
		public string Movimiento { get; set; }
		public string Importe { get; set; }
		public string NotaDeposito { get; set; }
		public string Estado { get; set; }

	}

	public class BancosId {
		public string Id { get; set; }
		public string Nombre { get; set; }
	}


}
