/*
 * Hosts the main screen after login: a side menu whose positions 0 to 4 map to the Dashboard,
 * Recarga, Reportes and Herramientas fragments and to logout, all loaded into one container view.
 * The container and layout differ by platform level: from Honeycomb on, a ZaltarexContenido opened
 * and closed through AbrirAnimado; below it, a ZaltarexContenidoSupport inside a DrawerLayout. It
 * also starts the camera for a photo, registers the saved image with the media scanner and raises
 * ImagenRecibida with its path. Logout deletes the stored session file and returns to
 * InicioSesion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using Android.Support.V4.Widget;
using Zaltarex;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Zaltarex.JSon;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;
using Uri = Android.Net.Uri;

namespace CalreTor
{
	[Activity(Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait,
		ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Locale | ConfigChanges.Mcc | ConfigChanges.Mnc | ConfigChanges.Orientation | ConfigChanges.ScreenLayout, 
        Label = "@string/nombreAplicacion", WindowSoftInputMode = SoftInput.AdjustPan)]
	public class MenuPrincipal : FragmentActivity
	{
		private Java.IO.File _directorio;
		/// <summary>
		/// Static, so the target file of the last photo request is shared by every instance of this
		/// activity and read back in OnActivityResult.
		/// </summary>
		private static Java.IO.File _archivo;
		private Comunes _comunes;
		private string _rutaDatos;

		public delegate void ImagenRecibidaHandler(object sender, ImagenRecibidaEventArgs args);

		public ListView Menu => FindViewById<ListView> (Resource.Id.menu);

	    public FragmentTransaction Transaccion => SupportFragmentManager.BeginTransaction();

        public Button BotonMenu => FindViewById<Button>(Resource.Id.boton_menu);

	    public IZaltarexMenu Contenido {
			get {
				// Uses the same Honeycomb test as the layout choice in IniciarActividad, so the
				// container type looked up matches the layout that was inflated.
				return Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb ? (IZaltarexMenu)FindViewById<ZaltarexContenido>(Resource.Id.container) : FindViewById<ZaltarexContenidoSupport>(Resource.Id.container);
			}
		}

		public Comunes Comunes {
			get {
				if (_comunes != null) return _comunes;

				_comunes = new Comunes(LayoutInflater, this);
				return _comunes;
			}
			set { _comunes = value; }
		}

        public DrawerLayout Drawer => FindViewById<DrawerLayout>(Resource.Id.drawer);

        public bool AppMultimarca {
			get {
				// Counts distinct brand values: entries with brands A, A, B give 2 distinct
				// values, so the result is true; a single repeated brand gives false.
				var todasMarcas = MontosMarcas.Select(t => t.Marca);
				var marcasDiferentes = todasMarcas.GroupBy(g => g).Select(g => g.Key).ToArray();

				return marcasDiferentes.Count() > 1;
			}
		}

		public List<DashboardInformacionElemento> ListaElementosInformacion { get; set; }
		public List<DashboardAvisoElemento> ListaElementosAvisos { get; set; }
		public List<MontosMarcas> MontosMarcas { get; set; }
		public List<BancosId> BancosDisponibles { get; set; }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			IniciarActividad();
		}

		private void IniciarActividad()
		{
            var nombreArchivo = Resources.GetString(Resource.String.archivoInicioSesion);
            _rutaDatos = Path.Combine(FilesDir.AbsolutePath, nombreArchivo);

            SetContentView(Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb ? Resource.Layout.menu_principal_android4 : Resource.Layout.menu_principal);

			InicializarMenu();
			CargarContenido(0);
		}

		private void InicializarMenu()
		{
			var adapter = new MenuAdapter(this);
			var elementos = ObtenerElementos();

			adapter.CargarElementos(elementos);

			Menu.Adapter = adapter;
			Menu.ItemClick += menu_ItemClick;

			BotonMenu.Click += menuButton_Click;
		}

		void menuButton_Click (object sender, EventArgs e)
		{
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb) {
				var contenido = (ZaltarexContenido)Contenido;
				contenido.AbrirAnimado = !contenido.AbrirAnimado;
				return;
			}

            if (Drawer.IsDrawerOpen(Menu))
                Drawer.CloseDrawer(Menu);
            else
                Drawer.OpenDrawer(Menu);
		}

		void menu_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			// The list position is used directly as the CargarContenido index, so the order of
			// ObtenerElementos decides which screen each row opens.
			CargarContenido (e.Position);

		    if (Build.VERSION.SdkInt > BuildVersionCodes.Honeycomb) return;

		    if (Drawer.IsDrawerOpen (Menu))
		        Drawer.CloseDrawer (Menu);
		    else
		        Drawer.OpenDrawer (Menu);
		}

		public void CargarContenido (int index)
		{
			// Indexes outside 0 to 4 match no case and leave the current fragment in place.
			switch (index) {
			case 0:
			    var inicio = new Dashboard();
				Contenido.CargarFragmento (Transaccion, inicio, "Inicio");
				break;
			case 1:
			    var recarga = new Recarga();
                Contenido.CargarFragmento (Transaccion, recarga, "Recarga");
				break;
			case 2:
                var reportes = new Reportes();
                Contenido.CargarFragmento (Transaccion, reportes, "Reportes");
				break;

			case 3:
                var herramientas = new Herramientas();
                Contenido.CargarFragmento(Transaccion, herramientas, "Herramientas");
			    break;
            case 4:
				CerrarSesion ();
				break;
			}
		}

		public void CerrarSesion()
		{
		    // Removing the remembered-session file written by InicioSesion means the next login
		    // screen starts without it.
		    if (File.Exists(_rutaDatos))
		        File.Delete(_rutaDatos);

		    var inicioSesion = new Intent(this, typeof (InicioSesion));
		    StartActivity(inicioSesion);
		    // Finish removes this activity, so back navigation from the login screen does not
		    // return to the menu.
		    Finish();
		}

		private static List<MenuElemento> ObtenerElementos()
		{
			// The position in this list, not Id, is what CargarContenido receives, so reordering
			// rows changes which screen each one opens.
			return new List<MenuElemento> {
				new MenuElemento{ Id=1, Nombre = "Inicio", Funcion = "Inicio"},
				new MenuElemento{ Id=2, Nombre = "Recarga", Funcion = "Recarga"},
				new MenuElemento{ Id=3, Nombre = "Reportes", Funcion = "Reportes"},
				new MenuElemento{Id=4, Nombre="Herramientas", Funcion="Herramientas"},
				new MenuElemento{ Id=5, Nombre="Cerrar sesión", Funcion="CerrarSesion"},
			};
		}

			
		public void TomarFoto(string archivo)
		{
			// Stops when no app answers the capture intent or the pictures folder cannot be made;
			// only the folder case shows an error message.
			if (!CamaraDisponible ()) return;
			if (!CrearDirectorioImagenes ()) return;

			_archivo = new Java.IO.File (_directorio, archivo);
			var intent = new Intent ("android.media.action.IMAGE_CAPTURE");
			// The output extra asks the camera app to write the photo to _archivo instead of
			// returning it in the result data.
			intent.PutExtra("output", Uri.FromFile(_archivo));

			StartActivityForResult (intent, 0);
		}

		private bool CrearDirectorioImagenes()
		{
			try {
				var directorioImagenes = this.Resources.GetString (Resource.String.nombreAplicacion);
				// The folder is named after the app, under the shared Pictures directory of
				// external storage.
				_directorio = new Java.IO.File (Path.Combine (Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, Android.OS.Environment.DirectoryPictures), directorioImagenes);

				if (!_directorio.Exists ())
					_directorio.Mkdirs ();

				return true;
			}
			catch (Exception ex) {
				Comunes.MostrarMensaje (ex.InnerException != null ? ex.InnerException.Message : ex.Message, Transaccion);
				return false;
			}
		}

		private bool CamaraDisponible()
		{
			var recibo = new Intent("android.media.action.IMAGE_CAPTURE");
			// MatchDefaultOnly limits the query to activities that accept the default category,
			// the ones StartActivity can reach.
			var appsDisponibles = PackageManager.QueryIntentActivities(recibo, PackageInfoFlags.MatchDefaultOnly);
            
			return appsDisponibles != null && appsDisponibles.Count > 0;
		}

		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// A cancelled capture returns before the scan and the event, so subscribers only hear
			// of captures that were not cancelled.
			if (resultCode == Result.Canceled) return;

			base.OnActivityResult(requestCode, resultCode, data);

			// Broadcasting the scan request adds the new file to the media store so gallery apps
			// can list it.
			var mediaScanIntent = new Intent ("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
			var contentUri = Uri.FromFile (_archivo);

			mediaScanIntent.SetData (contentUri);
			SendBroadcast (mediaScanIntent);

			OnImagenRecibida(new ImagenRecibidaEventArgs{RutaImagen = _archivo.Path});
		}

		public event ImagenRecibidaHandler ImagenRecibida;

		protected virtual void OnImagenRecibida(ImagenRecibidaEventArgs args)
		{
			var handler = ImagenRecibida;
			if (handler != null)
				handler(this, args);
		}

        public override void OnBackPressed()
        {
            // Back on the Dashboard ends the whole process; on any other fragment it returns to
            // the Dashboard.
            if (Contenido.FragmentoActual.GetType() == typeof(Dashboard))
            {
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                return;
            }

            CargarContenido(0);
        }
    }
}
