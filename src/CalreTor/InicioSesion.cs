/*
 * Runs the login screen: on button click it checks that both fields are filled, shows a wait
 * dialog and calls Api.IniciarSesion with the profile and app name read from string resources. On
 * success it opens MenuPrincipal, then saves or deletes the remembered-session file depending on
 * the checkbox, and clears the form; on failure it shows the returned message. The session file
 * path is built once in IniciarActividad and uses the same file name that MenuPrincipal deletes on
 * logout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Json;
using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Zaltarex;
using Android.Support.V4.App;
using FragmentActivity = Android.Support.V4.App.FragmentActivity;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace CalreTor
{
	[Activity(Theme ="@android:style/Theme.Holo.Light.NoActionBar", Label = "@string/nombreAplicacion", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class InicioSesion : FragmentActivity
    {
        /// <summary>
        /// Each read starts a new fragment transaction, so every dialog shown gets its own
        /// transaction rather than a shared one.
        /// </summary>
        public FragmentTransaction Transaccion => SupportFragmentManager.BeginTransaction();

        private Comunes _comunes;
        public Comunes Comunes {
            // Created on first use, so later reads and every dialog share the same Comunes
            // instance and its stored dialogs.
            get { return _comunes ?? (_comunes = new Comunes(LayoutInflater, this)); }
            set { _comunes = value; }
        }

		private string _rutaDatos;

        public View BotonIniciarSesion => FindViewById<View>(Resource.Id.BotonIniciarSesion);

        public EditText TextoUsuario => FindViewById<EditText>(Resource.Id.EditTextUsuario);

        public EditText TextoPassword => FindViewById<EditText>(Resource.Id.EditTextPassword);

        public CheckBox CheckSesion => FindViewById<CheckBox>(Resource.Id.SesionCheckBox);

        protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			IniciarActividad ();
		}

		private void BotonIniciarSesion_Click (object sender, EventArgs e)
		{
			IniciarSesion (TextoUsuario.Text, TextoPassword.Text);
        }
			
		private void IniciarActividad ()
		{
			SetContentView (Resource.Layout.inicio_sesion);

            var nombreArchivo = Resources.GetString(Resource.String.archivoInicioSesion);
            // The path sits in the app's private files directory; GuardarDatos writes it and
            // MenuPrincipal.CerrarSesion deletes a file of the same name.
            _rutaDatos = Path.Combine(FilesDir.AbsolutePath, nombreArchivo);
            
			BotonIniciarSesion.Click += BotonIniciarSesion_Click;

			HabilitarDesarrollo ();
		}

		private void HabilitarDesarrollo()
		{
			// bool.Parse accepts only true or false text, in any letter case; any other resource
			// value throws here during OnCreate.
			var desarrollo = bool.Parse(Resources.GetString(Resource.String.desarrollo));
			if (!desarrollo) return;

			TextoUsuario.Text = Resources.GetString (Resource.String.desarrolloUsuario);
			TextoPassword.Text = Resources.GetString (Resource.String.desarrolloPassword);
		}

		private void IniciarSesion(string usuario, string password)
		{
			var perfil = this.Resources.GetString (Resource.String.perfilUsuario);
			var nombreApp = this.Resources.GetString (Resource.String.nombreAplicacion);

			if(!ValidarDatos())
			{
                Comunes.MostrarMensaje("Opps! no has capturado el usuario o la contraseña para poder iniciar sesión", Transaccion);
                return;
			}
				
			Comunes.MostrarEspera("Iniciando sesion...", Transaccion);
			
			Api.IniciarSesion (usuario, password, perfil, nombreApp, false).AlTerminar (resultado => {
				Comunes.CerrarEspera ();

				if (resultado.Exitoso) {
					var menuPrincipal = new Intent (this, typeof(MenuPrincipal));
					StartActivity (menuPrincipal);

					// GuardarDatos must run before LimpiarDatos, since it reads the user name and
					// checkbox that LimpiarDatos then resets.
					GuardarDatos();
					LimpiarDatos ();
				} else
                    Comunes.MostrarMensaje(resultado.Mensaje, Transaccion);
            });
		}
			
		private void GuardarDatos()
		{
			if (CheckSesion.Checked) {
				// Stores the user name and the current session signature, as Base64 text, in a
				// small JSON object.
				var claves = new JsonObject {
					new KeyValuePair<string, JsonValue> ("usuario", TextoUsuario.Text),
					new KeyValuePair<string, JsonValue> ("firma", Convert.ToBase64String (Api.SesionActual.Firma))};
					
				if (File.Exists (_rutaDatos))
					File.Delete (_rutaDatos);

				File.WriteAllText (_rutaDatos, claves.ToString());
			} else {
				if (File.Exists (_rutaDatos))
					File.Delete (_rutaDatos);
			}
		}

		private bool ValidarDatos()
		{
			return !string.IsNullOrEmpty (TextoUsuario.Text) && !string.IsNullOrEmpty (TextoPassword.Text);
		}

		private void LimpiarDatos()
		{
			TextoUsuario.Text = string.Empty;
            TextoPassword.Text = string.Empty;
            CheckSesion.Checked = false;
		}
    }
}
