/*
 * Shows a summary of a pending top-up and sends it to the server when the user confirms. The
 * creator must set Numero, Monto, Producto and Marca before the view is built, because
 * CargarListaResumen parses them in OnCreateView. Confirming shows a wait dialog and calls
 * Api.RealizarRecarga with the number and the product key. Closing the result message loads menu
 * entry 1, except when the session has ended, in which case it logs out.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Zaltarex;
using Android.Content;
using System.Collections.Generic;
using System.Globalization;
using Android.Support.V4.App;

namespace CalreTor {
	public class ConfirmarRecarga : Fragment {

		public FragmentTransaction Transaccion {
			get {
				return FragmentManager.BeginTransaction();
			}
		}

		Comunes _comunes;
		public Comunes Comunes {
			get {
				if (_comunes != null)
					return _comunes;
				_comunes = new Comunes(Activity.LayoutInflater, Activity);
				return _comunes;
			}
			set {
				_comunes = value;
			}
		}

		public MenuPrincipal MenuPrincipal {
			get {
				return (MenuPrincipal)Activity;
			}
		}

		View ViewInterno {
			get; set;
		}

		ZaltarexContenido Contenido {
			get {
				return Activity.FindViewById<ZaltarexContenido>(Resource.Id.container);
			}
		}

		View BotonConfirmar {
			get {
				return ViewInterno.FindViewById<View>(Resource.Id.botonConfirmar);
			}
		}

		ListView ListaResumen {
			get {
				return ViewInterno.FindViewById<ListView>(Resource.Id.listaResumen);
			}
		}

		public string Numero {
			get; set;
		}

		public string Monto {
			get; set;
		}

		public string Producto {
			get; set;
		}

		public string Marca {
			get; set;
		}
		
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			ViewInterno = inflater.Inflate(Resource.Layout.confirmarrecarga, container, false);
			BotonConfirmar.Click += BotonConfirmar_Click;
			CargarListaResumen();
			return ViewInterno;
		}

		/// <summary>
		/// Numero must parse as a long and Monto as an int, otherwise Parse throws. Example: Numero
		/// "5512345678" becomes "(551)234-56-78" and Monto "100" becomes "$100.00" in es-MX
		/// currency format.
		/// </summary>
		void CargarListaResumen() {
			var items = new List<ConfirmarRecargaElemento> {
				new ConfirmarRecargaElemento {Concepto = "Número", Valor = $"{long.Parse(Numero):(###)###-##-##}"},
				new ConfirmarRecargaElemento {Concepto = "Monto", Valor = 
					$"{Int32.Parse(Monto).ToString("C", CultureInfo.GetCultureInfo("es-MX"))}"}
			};
			var adapter = new ConfirmarRecargaAdapter(Activity);
			// The brand is passed together with a flag that is true when the app is not
			// multi-brand.
			adapter.CargarMarca(Marca, !MenuPrincipal.AppMultimarca);
			adapter.CargarElementos(items);
			ListaResumen.Adapter = adapter;
		}

		void BotonConfirmar_Click(object sender, EventArgs e) {
			Comunes.MostrarEspera("Realizando recarga...", Transaccion);
			// Monto is not sent; the amount is carried by the product key that Recarga resolved.
			Api.RealizarRecarga(Numero, Producto).AlTerminar(r => {
				Comunes.CerrarEspera();
				try {
					if (!r.Exitoso) {
						// A failure with Sesion false logs out when the message is closed. Any
						// other failure goes to the catch below.
						if (r.Sesion == false) {
							Comunes.MostrarMensaje(r.Mensaje, Transaccion, 
							                       (s, a) => MenuPrincipal.CerrarSesion());
						} else {
							throw new Exception(r.Mensaje);
						}
					} else {
						Comunes.MostrarMensaje(r.Mensaje, Transaccion, (s, ea) => MenuPrincipal.CargarContenido(1));
					}
				} catch (Exception ex) {
					string mensajeError = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
             		// Errors here also return to menu entry 1 once the message is dismissed.
             		Comunes.MostrarMensaje(mensajeError, Transaccion, (s, ev) => MenuPrincipal.CargarContenido(1));
				}
			});
		}
	}
}
