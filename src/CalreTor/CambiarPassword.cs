/*
 * Collects the current password plus a new one with its confirmation, and asks the server to
 * change it. DatosValidos checks the fields and shows the first problem it finds. If they pass, a
 * wait dialog covers the call to Api.CambiarContraseña. After a successful change, or when the
 * session has ended, closing the message logs the user out, so they must sign in again. Any other
 * failure shows its message and leaves the form as it is.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Zaltarex;
using Android.Content;
using Android.Support.V4.App;

namespace CalreTor {
	public class CambiarPassword : Fragment {
		/// <summary>
		/// Each read begins a new transaction, so every message or wait dialog gets its own.
		/// </summary>
		public FragmentTransaction Transaccion {
			get {
				return FragmentManager.BeginTransaction();
			}
		}

		Comunes _comunes;
		/// <summary>
		/// Created from the host activity on first read; the fragment must be attached before this
		/// is used.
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
		
		public MenuPrincipal MenuPrincipal {
			get {
				return (MenuPrincipal)Activity;
			}
		}
		public View ViewInterno {
			get; set;
		}
		
		public EditText TextoPasswordAnterior {
			get {
				return ViewInterno.FindViewById<EditText>(Resource.Id.passwordAnterior);
			}
		}

		public EditText TextoPasswordNuevo {
			get {
				return ViewInterno.FindViewById<EditText>(Resource.Id.passwordNuevo);
			}
		}
		public EditText TextoPasswordNuevoConfirmar {
			get {
				return ViewInterno.FindViewById<EditText>(Resource.Id.passwordConfirmar);
			}
		}

		public Button BotonCambiar {
			get {
				return ViewInterno.FindViewById<Button>(Resource.Id.botonCambiar);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			ViewInterno = inflater.Inflate(Resource.Layout.detallepassword, container, false);
			BotonCambiar.Click += BotonCambiar_Click;
			return ViewInterno;
		}

		void BotonCambiar_Click(object sender, EventArgs e) {
			if (!DatosValidos())
				return;

			Comunes.MostrarEspera("Cambiando contraseña...", Transaccion);
			Api.CambiarContraseña(TextoPasswordAnterior.Text, TextoPasswordNuevo.Text).AlTerminar(r => {
				Comunes.CerrarEspera();
				try {
					// A failure with Sesion false logs out when the message is closed. Other
					// failures are thrown so the catch below shows them.
					if (!r.Exitoso) {
						if (r.Sesion == false) {
							Comunes.MostrarMensaje(r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion());
						} else {
							throw new Exception(r.Mensaje);
						}
					} else {
						// The server's message gets an extra line asking the user to sign in
						// again; closing it calls CerrarSesion.
						Comunes.MostrarMensaje($"{r.Mensaje} \r\nIniciar sesión nuevamente.", Transaccion, 
						                       (s, ea) => MenuPrincipal.CerrarSesion());
					}
				} catch (Exception ex) {
					// The inner exception's message is shown in preference to the outer one when
					// present.
					string mensajeError = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
					Comunes.MostrarMensaje(mensajeError, Transaccion);
				}
			});
		}

		/// <summary>
		/// Checks run in order: current password present, new password present, new password equal
		/// to the confirmation. The first failure shows its message and returns false. An empty new
		/// password stops at the second check and never reaches the comparison.
		/// </summary>
		private bool DatosValidos() {
			if (string.IsNullOrEmpty(TextoPasswordAnterior.Text)) {
				Comunes.MostrarMensaje("La contraseña anterior no puede estar vacía", Transaccion);
				return false;
			}

			if (string.IsNullOrEmpty(TextoPasswordNuevo.Text)) {
				Comunes.MostrarMensaje("La contraseña nueva no puede estar vacía", Transaccion);
				return false;
			}

			if (TextoPasswordNuevo.Text != TextoPasswordNuevoConfirmar.Text) {
				Comunes.MostrarMensaje("La contraseña nueva no coincide con la confirmación", Transaccion);
				return false;

			}
            
			return true;
		}
	}
}
