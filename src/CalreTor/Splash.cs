/*
 * Launch screen that chooses between automatic sign-in and the sign-in screen. If a saved sign-in
 * file exists in the app's files directory, it reads the user plus either a stored base64
 * signature or one generated from the stored password, and calls Api.IniciarSesion with that
 * signature. Success opens MenuPrincipal. Without the file, it waits two seconds on a background
 * worker and then opens InicioSesion. A failed automatic sign-in shows the message, deletes the
 * file, and opens InicioSesion.
 */
using System;

using Android.App;
using Android.OS;
using System.IO;
using Android.Widget;
using Android.Content.PM;
using Zaltarex;
using System.Json;
using System.ComponentModel;
using Android.Content;
using System.Threading;
using Zaltarex.JSon;
using Android.Support.V4.App;

namespace CalreTor {
	/// <summary>
	/// NoHistory keeps this activity out of the back stack, so pressing back on the next screen
	/// does not return here.
	/// </summary>
	[Activity(Label = "@string/nombreAplicacion",
			  Theme = "@android:style/Theme.Holo.Light.NoActionBar",
		      ScreenOrientation = ScreenOrientation.Portrait, 
	          MainLauncher = true,
	          NoHistory = true)]			
	public class Splash : FragmentActivity {
		string _rutaDatos;
		Comunes _comunes;

		public Comunes Comunes {
			get { 
				return _comunes ?? (_comunes = new Comunes(LayoutInflater, this));
			}
			set {
				_comunes = value;
			}
		}

		public FragmentTransaction Transaccion {
			get {
				return SupportFragmentManager.BeginTransaction();
			}
		}

		#region OnCreate

		protected override void OnCreate(Bundle bundle) {
			base.OnCreate(bundle);
			IniciarActividad();
		}

		void IniciarActividad() {
			SetContentView(Resource.Layout.splash);
			var archivoDatos = Resources.GetString(Resource.String.archivoInicioSesion);
			// The file name comes from a string resource; the file is resolved inside the app's
			// private files directory.
			_rutaDatos = Path.Combine(FilesDir.AbsolutePath, archivoDatos);
			if (ExistenDatos()) {
				InicioSesionAutomatico();
				return;
			}

			var backgroundSplash = new BackgroundWorker();
			backgroundSplash.DoWork += (s, a) => {
				Thread.Sleep(2000);
			};
			// RunWorkerCompleted is raised on the thread that started the worker, here the UI
			// thread, so starting an activity from it is allowed.
			backgroundSplash.RunWorkerCompleted += (s, a) => {
				var intent = new Intent(this, typeof(InicioSesion));
				StartActivity(intent);
			};
			backgroundSplash.RunWorkerAsync();
		}

		#endregion

		void InicioSesionAutomatico() {
			var datos = ObtenerDatos();
			var usuario = (string)datos["usuario"];
			// A stored firma is used when present; otherwise one is generated from the usuario and
			// pass entries. Keys are read by casting to string, so those entries must be strings.
			var firma = datos.ContainsKey("firma") ? Convert.FromBase64String((string)datos["firma"]) : Seguridad.GenerarFirma1(usuario, (string)datos["pass"]);
			IniciarSesion(usuario, firma);
		}

		#region Metodos

		bool ExistenDatos() {
			return File.Exists(_rutaDatos);
		}

		JsonValue ObtenerDatos() {
			var datos = File.ReadAllText(_rutaDatos);
			var datosJson = JsonValue.Parse(datos);
			return datosJson ?? JsonValue.Parse("");
		}

		void IniciarSesion(string usuario, byte[] firma) {
			var perfil = Resources.GetString(Resource.String.perfilUsuario);
			var nombreApp = Resources.GetString(Resource.String.nombreAplicacion);

			// No password is sent because the signature stands in for it, and actualizarElementos
			// is false for this call.
			Api.IniciarSesion(usuario: usuario,
							  contrasena: null,
			                  servidor: perfil,
			                  idAplicacion: nombreApp,
			                  actualizarElementos: false,
			                  firmaGuardada: firma)
				.AlTerminar(resultado => {
				if (resultado.Exitoso) {
					var intent = new Intent(this, typeof(MenuPrincipal));
					StartActivity(intent);
				} else {
					// The file is deleted only after the user closes the message, so the next
					// launch goes to manual sign-in instead of retrying.
					Comunes.MostrarMensaje(resultado.Mensaje, Transaccion, (s, a) => {
						if (File.Exists(_rutaDatos)) {
							File.Delete(_rutaDatos);
						}
						var intent = new Intent(this, typeof(InicioSesion));
						StartActivity(intent);
					});
				}
			});
		}

		#endregion
	}
}
