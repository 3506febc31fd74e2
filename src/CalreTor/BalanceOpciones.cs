/*
 * Lets the user pick a date, requests the balance for that date, and then opens a list of the
 * returned entries. The date button opens a date dialog, and the chosen date is kept in _fecha and
 * shown on the button. The show button needs that date: it shows a wait dialog and calls
 * Api.ObtenerBalance. On success it wraps each row of the first result set in a BalanceElemento
 * and loads a Balance fragment into the activity's container. On failure it either logs out or
 * shows an error message.
 */
using System;

using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Support.V4.App;
using Zaltarex;

namespace CalreTor {
	public class BalanceOpciones : Fragment {
		Comunes _comunes;
		/// <summary>
		/// Text of the last date chosen in the dialog. It is null until the dialog reports a
		/// choice, and ValidarDatos blocks the request while it is empty.
		/// </summary>
		string _fecha;

		public MenuPrincipal MenuPrincipal {
			get {
				return (MenuPrincipal) Activity;
			}
		}
		public View ViewInterno {get;set;}
		/// <summary>
		/// Chooses the container view type by SDK level: Honeycomb and up use ZaltarexContenido,
		/// older versions use the support variant. Both are returned through IZaltarexMenu.
		/// </summary>
		public IZaltarexMenu Contenido {
			get {
				if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
					return Activity.FindViewById<ZaltarexContenido>(Resource.Id.container);
				else
					return Activity.FindViewById<ZaltarexContenidoSupport>(Resource.Id.container);
			}
		}

		/// <summary>
		/// Each read begins a new transaction, so every dialog or navigation call gets its own.
		/// </summary>
		public FragmentTransaction Transaccion {
			get {
				return FragmentManager.BeginTransaction();
			}
		}

		/// <summary>
		/// Created from the host activity on first read, so it must not be read before the fragment
		/// is attached.
		/// </summary>
		public Comunes Comunes {
			get {
				if (_comunes!=null)
					return _comunes;
				_comunes = new Comunes(Activity.LayoutInflater, Activity);
				return _comunes;
			}
			set {
				_comunes = value;
			}
		}
		public Button BotonFecha {
			get {
				return ViewInterno.FindViewById<Button>(Resource.Id.botonBusquedaFecha);
			}
		}

		public Button BotonMostrar {
			get {
				return ViewInterno.FindViewById<Button>(Resource.Id.botonBusquedaMostrarResultado);
			}
		}
        
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			ViewInterno = inflater.Inflate(Resource.Layout.opcionesbalance, container, false);
			BotonFecha.Click += BotonFecha_Click;
			BotonMostrar.Click += BotonMostrar_Click;
			return ViewInterno;
		}

		/// <summary>
		/// The dialog starts one month before today when no date has been chosen yet; otherwise it
		/// starts at the parsed previous choice.
		/// </summary>
		void BotonFecha_Click(object sender, EventArgs e) {
            var fragmentoFecha = new ZaltarexDialogFecha {
                FechaInicial = string.IsNullOrEmpty(_fecha) ? DateTime.Now.AddMonths(-1) : DateTime.Parse(_fecha)
            };
            fragmentoFecha.SeleccionElemento += SeleccionFecha;
            fragmentoFecha.Show(Transaccion, "seleccionarFecha");
		}

        void SeleccionFecha(object sender, SeleccionElementoEventArgs args) {
            _fecha = args.ElementoSeleccionado;
            BotonFecha.Text = _fecha;
        }

		void BotonMostrar_Click(object sender, EventArgs e) {
            if (!ValidarDatos())
                return;

            Comunes.MostrarEspera("Calculando importes...", Transaccion);
            Api.ObtenerBalance(_fecha)
                .AlTerminar(r => {
                    // The wait dialog is closed before any branch runs, so it never stays over the
                    // result or the error message.
                    Comunes.CerrarEspera();
                    try {
                        if (!r.Exitoso) {
							// Sesion false means the session has ended, so closing the message
							// logs out. Other failures are thrown into the catch below so they
							// share its error display.
							if (r.Sesion == false) {
								Comunes.MostrarMensaje(r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion());
							} else {
								throw new Exception(r.Mensaje);
							}
                        } else {
							// Only the first result set is used. An empty set is reported as an
							// error instead of opening an empty list.
							if (r.Resultados[0].Count > 0) {
								var items = new System.Collections.Generic.List<BalanceElemento>();
								foreach (var b in r.Resultados[0]) {
									items.Add(new BalanceElemento(b));
								}
								var fragmentoBalance = new Balance{Elementos = items};
								Contenido.CargarFragmento(Transaccion, fragmentoBalance, "Balance día");
							} else {
								throw new Exception("No logro calcular algun importe");
							}
                        }
                    } catch (Exception ex) {
                        // The inner exception's message is shown when there is one, otherwise the
                        // exception's own message.
                        string mensajeError = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
						Comunes.MostrarMensaje(mensajeError, Transaccion);
                    }
            });
		}

        bool ValidarDatos() {
			if (!string.IsNullOrEmpty(_fecha)) {
				return true;
			}
			Comunes.MostrarMensaje("Debe seleccionar una fecha", Transaccion);
            return false;
        }
	}
}
