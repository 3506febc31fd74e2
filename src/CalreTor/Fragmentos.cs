/*
 * Five fragments of the main menu, each of which inflates its own layout in OnCreateView and wires
 * its buttons to handlers. The handlers call a Zaltarex.Api operation and handle its result in an
 * AlTerminar callback. Comunes shows a waiting dialog before the call, closes it first in the
 * callback, and then shows a message. Depending on the result, the fragment either closes the
 * session through the MenuPrincipal activity, reloads menu content, or loads a Movimientos
 * fragment into the container. UltimosDepositos makes no call and only lists the Elementos it is
 * given. MovimientosDia keeps the type and date picked in dialogs until the search runs.
 */
using System;
using System.Json;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;

namespace CalreTor
{
    public class Sugerencias : Fragment
    {

		#region Propiedades

		/// <summary>
		/// Begins a new transaction on every read, so each use below gets its own transaction, and
		/// two reads in one statement yield two separate transactions.
		/// </summary>
		public FragmentTransaction Transaccion { get { return FragmentManager.BeginTransaction (); } }
		private Zaltarex.Comunes _comunes;
		/// <summary>
		/// Created lazily on first read from the hosting Activity and its inflater, so the first
		/// read must happen while the fragment is attached. The setter lets another helper instance
		/// be injected.
		/// </summary>
		public Zaltarex.Comunes Comunes 
		{ 
			get { 
				if (_comunes == null)
					_comunes = new Zaltarex.Comunes (Activity.LayoutInflater, Activity);
				return _comunes;
			} 
			set { _comunes = value; }
		}

		public View ViewInterno { get; set; }
		/// <summary>
		/// Direct cast, so hosting this fragment in any activity other than MenuPrincipal throws
		/// InvalidCastException on first use.
		/// </summary>
		public MenuPrincipal MenuPrincipal { get { return (MenuPrincipal)Activity; } }
		/// <summary>
		/// Looks the view up again on every access. It is only usable once OnCreateView has
		/// assigned ViewInterno.
		/// </summary>
		public Android.Widget.Button BotonEnviar { get { return ViewInterno.FindViewById<Android.Widget.Button> (Resource.Id.BotonEnviar); } }
		public Android.Widget.EditText TextoComentarios { get { return ViewInterno.FindViewById<Android.Widget.EditText> (Resource.Id.TextoComentarios); } }
		#endregion

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// Passing false for attachToRoot leaves it to the fragment manager to add the returned
			// view to container.
			ViewInterno = inflater.Inflate (Resource.Layout.Sugerencias, container, false);
			// Must come after ViewInterno is assigned, because BotonEnviar searches inside it.
			BotonEnviar.Click += BotonEnviar_Click;
			return ViewInterno;
		}

		void BotonEnviar_Click (object sender, EventArgs e)
		{
			// The destination address comes from a string resource, not from user input. The
			// comment text is sent as typed, with no local check.
			var direccion = Resources.GetString (Resource.String.UrlCorreoSugerencias);
			Comunes.MostrarEspera ("Enviando sugerencia", Transaccion);
			Zaltarex.Api.EnviarComentario (direccion, TextoComentarios.Text)
				.AlTerminar (r => {
					Comunes.CerrarEspera ();
					try {
						// The dangling else binds to the inner if, giving three cases. When
						// Exitoso is false and Sesion is false, the message is shown and the
						// session is closed when it is dismissed. When Exitoso is false and Sesion
						// is true, the code throws, and the catch below shows the message with no
						// action. When Exitoso is true, the message is shown and menu content 3 is
						// loaded on dismiss.
						if (!r.Exitoso) 
							if (!r.Sesion)
								Comunes.MostrarMensaje (r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion ());
							else
								throw new Exception (r.Mensaje);
						else
							Comunes.MostrarMensaje (r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CargarContenido (3));
					} catch (Exception ex) {
						// Shows the inner exception's message when there is one, otherwise the
						// exception's own message, and attaches no action on dismiss.
						Comunes.MostrarMensaje (ex.InnerException == null ? ex.Message : ex.InnerException.Message, Transaccion, null);
					}
				});
		}
    }
}

namespace CalreTor
{
	/// <summary>
	/// Sends a balance transfer built from the destination and amount fields, then handles the
	/// result with the same three-way branching as Sugerencias.
	/// </summary>
	public class Traspaso : Android.Support.V4.App.Fragment
	{
		public Android.Support.V4.App.FragmentTransaction Transaccion { get { return FragmentManager.BeginTransaction (); } }
		private Zaltarex.Comunes _comunes;
		public Zaltarex.Comunes Comunes 
		{ 
			get { 
				if (_comunes == null)
					_comunes = new Zaltarex.Comunes (Activity.LayoutInflater, Activity);
				return _comunes;
			} 
			set { _comunes = value; }
		}

		public Android.Views.View ViewInterno { get; set; }
		public MenuPrincipal MenuPrincipal { get { return (MenuPrincipal)Activity; } }
		public Android.Widget.Button BotonTraspaso { get { return ViewInterno.FindViewById<Android.Widget.Button> (Resource.Id.BotonTraspaso); } }
		public Android.Widget.EditText TextoImporte { get { return ViewInterno.FindViewById<Android.Widget.EditText> (Resource.Id.TextoImporte); } }
		public Android.Widget.EditText TextoDestino { get { return ViewInterno.FindViewById<Android.Widget.EditText> (Resource.Id.TextoDestino); } }


		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			ViewInterno = inflater.Inflate (Resource.Layout.Traspaso, container, false);
			BotonTraspaso.Click += BotonTraspaso_Click;
			return ViewInterno;
		}

		void BotonTraspaso_Click (object sender, System.EventArgs e)
		{
			Comunes.MostrarEspera ("Traspasando Saldo", Transaccion);
			// Both fields are passed as raw text, destination first and amount second, with no
			// validation or number parsing here.
			Zaltarex.Api.Traspaso (TextoDestino.Text, TextoImporte.Text)
				.AlTerminar (r => {
					Comunes.CerrarEspera ();
					try {
						if (!r.Exitoso) 
							if (!r.Sesion)
								Comunes.MostrarMensaje (r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion ());
							else
								throw new Exception (r.Mensaje);
						else
							Comunes.MostrarMensaje (r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CargarContenido (3));
					} catch (Exception ex) {
						Comunes.MostrarMensaje (ex.InnerException == null ? ex.Message : ex.InnerException.Message, Transaccion, null);
					}
				});
		}
	}

	/// <summary>
	/// Shows a list of deposits that the caller supplies through Elementos. The caller must set
	/// Elementos before the view is created, because OnCreateView hands it to the adapter once.
	/// </summary>
	public class UltimosDepositos : Android.Support.V4.App.Fragment
	{
		public Android.Support.V4.App.FragmentTransaction Transaccion { get { return FragmentManager.BeginTransaction (); } }
		private Zaltarex.Comunes _comunes;
		public Zaltarex.Comunes Comunes 
		{ 
			get { 
				if (_comunes == null)
					_comunes = new Zaltarex.Comunes (Activity.LayoutInflater, Activity);
				return _comunes;
			} 
			set { _comunes = value; }
		}

		public Android.Views.View ViewInterno { get; set; }
		public MenuPrincipal MenuPrincipal { get { return (MenuPrincipal)Activity; } }
		public Android.Widget.ListView ListaDepositos { get { return ViewInterno.FindViewById<Android.Widget.ListView> (Resource.Id.ListaDepositos); } }

		public System.Collections.Generic.List<DepositoElemento> Elementos { get; set; }


		public override Android.Views.View OnCreateView (Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			ViewInterno = inflater.Inflate (Resource.Layout.UltimosDepositos, container, false);
			// The adapter is built on the activity and filled before it is attached to the list,
			// so the list shows the items from its first layout pass.
			var adapter = new DepositoAdapter (Activity);
			adapter.CargarElementos (Elementos);
			ListaDepositos.Adapter = adapter;
			return ViewInterno;
		}
	}
}

namespace CalreTor
{
    /// <summary>
    /// Searches movements for a phone number typed by the user and opens a Movimientos fragment
    /// with the records found.
    /// </summary>
    public class MovimientosTelefono : Fragment
    {
		/// <summary>
		/// Filled by ValidarDatos from the text box just before each search, so the API receives
		/// the value captured at click time.
		/// </summary>
		private string _telefono = string.Empty;

		#region Propiedades

		public View ViewInterno { get; set; }
		public MenuPrincipal MenuPrincipal { get { return (MenuPrincipal)Activity; } }
		/// <summary>
		/// Chooses the container type by platform level: Honeycomb or later uses ZaltarexContenido,
		/// older levels use ZaltarexContenidoSupport. Both are looked up under the same container
		/// id.
		/// </summary>
		public Zaltarex.IZaltarexMenu Contenido
		{ 
			get 
			{
				if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
					return Activity.FindViewById<Zaltarex.ZaltarexContenido> (Resource.Id.container);
				else
					return Activity.FindViewById<Zaltarex.ZaltarexContenidoSupport> (Resource.Id.container);
			}
		}
		public FragmentTransaction Transaccion { get { return FragmentManager.BeginTransaction (); } }
		private Zaltarex.Comunes _comunes;
		public Zaltarex.Comunes Comunes 
		{ 
			get { 
				if (_comunes == null)
					_comunes = new Zaltarex.Comunes (Activity.LayoutInflater, Activity);
				return _comunes;
			} 
			set { _comunes = value; }
		}
		public Android.Widget.Button BotonMostrar { get { return ViewInterno.FindViewById<Android.Widget.Button> (Resource.Id.BotonMostrar); } }
		public Android.Widget.EditText TextoTelefono { get { return ViewInterno.FindViewById<Android.Widget.EditText> (Resource.Id.TextoTelefono); } }
		#endregion

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			ViewInterno = inflater.Inflate (Resource.Layout.MovimientosTelefono, container, false);
			BotonMostrar.Click += BotonMostrar_Click;
			return ViewInterno;
		}

		void BotonMostrar_Click (object sender, EventArgs e)
		{
			// ValidarDatos also copies the typed phone into _telefono, so it must run before the
			// API call.
			if (!ValidarDatos ())
				return;
			Comunes.MostrarEspera ("Buscando movimientos...", Transaccion);
			Zaltarex.Api.ObtenerMovimientosTelefono (_telefono).AlTerminar (r => {
				Comunes.CerrarEspera ();
				try {
					if (!r.Exitoso) 
						if (!r.Sesion)
							Comunes.MostrarMensaje (r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion ());
						else
							throw new Exception (r.Mensaje);
					else {
						// Only the first result set is read. An empty set is turned into an
						// exception that the catch below shows as a message, so no empty fragment
						// is opened.
						if (r.Resultados [0].Count <= 0)
							throw new Exception("No encontramos movimientos para mostrar");
						var elementos = new System.Collections.Generic.List<MovimientosElemento>();
						// Each record becomes one list element. For example, a first set with 3
						// records yields 3 MovimientosElemento entries.
						foreach (Zaltarex.JSon.Registro reg in r.Resultados[0]) {
							elementos.Add(new MovimientosElemento(reg));
						}
						var fragmento = new Movimientos () { Elementos = elementos };
						// Replaces the shown content through the container, with this label as the
						// fragment's tag or title.
						Contenido.CargarFragmento (Transaccion, fragmento, "Movimientos telefono");
					}
				} catch (Exception ex) {
					var mensaje = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
					Comunes.MostrarMensaje (mensaje, Transaccion, null);
				}
			});
		}

		/// <summary>
		/// Rejects an empty or null phone with a message and returns false. Otherwise it keeps the
		/// text in _telefono.
		/// </summary>
		private bool ValidarDatos ()
		{
			_telefono = TextoTelefono.Text;
			if (string.IsNullOrEmpty (_telefono)) {
				Comunes.MostrarMensaje ("Debe ingresar un telefono a buscar", Transaccion, null);
				return false;
			}
			return true;
		}

    }
}


namespace CalreTor
{
	/// <summary>
	/// Searches movements for a chosen day and movement type. Both values are picked in dialogs and
	/// kept in fields until Mostrar is pressed.
	/// </summary>
	public class MovimientosDia : Fragment
	{
		#region Definiciones y variables internas
		enum TiposMovimientos { Todos, Recargas, Compras };
		private TiposMovimientos _tipoMovimientos;
		private string _fecha;
		#endregion

		#region Propiedades
		public MenuPrincipal MenuPrincipal { get { return (MenuPrincipal)Activity; } }
		public View ViewInterno { get; set; }
		public Zaltarex.IZaltarexMenu Contenido
		{ 
			get 
			{
				if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
					return Activity.FindViewById<Zaltarex.ZaltarexContenido> (Resource.Id.container);
				else
					return Activity.FindViewById<Zaltarex.ZaltarexContenidoSupport> (Resource.Id.container);
			}
		}
		public FragmentTransaction Transaccion { get { return FragmentManager.BeginTransaction (); } }
		private Zaltarex.Comunes _comunes;
		public Zaltarex.Comunes Comunes 
		{ 
			get { 
				if (_comunes == null)
					_comunes = new Zaltarex.Comunes (Activity.LayoutInflater, Activity);
				return _comunes;
			} 
			set { _comunes = value; }
		}
		public Android.Widget.Button BotonTipo { get { return ViewInterno.FindViewById<Android.Widget.Button> (Resource.Id.BotonTipo); } }
		public Android.Widget.Button BotonFecha { get { return ViewInterno.FindViewById<Android.Widget.Button> (Resource.Id.BotonFecha); } }
		public Android.Widget.Button BotonMostrar { get { return ViewInterno.FindViewById<Android.Widget.Button> (Resource.Id.BotonMostrar); } }
		#endregion

		#region Eventos
		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			ViewInterno = inflater.Inflate (Resource.Layout.MovimientosDia, container, false);
			BotonTipo.Click += BotonTipo_Click;
			BotonFecha.Click += BotonFecha_Click;
			BotonMostrar.Click += BotonMostrar_Click;
			return ViewInterno;
		}

		private void BotonTipo_Click (object sender, EventArgs e)
		{
			var tipos = ObtenerTipos ();
			var fragmentoTipos = new Zaltarex.ZaltarexDialogLista () { Titulo = "Seleccionar tipo movimientos", Elementos = tipos };
			fragmentoTipos.SeleccionElemento += fragmentoTipos_SeleccionElemento;
			fragmentoTipos.Show (Transaccion, "seleccionarTipoMovimientos");
		}

		void fragmentoTipos_SeleccionElemento (object sender, SeleccionElementoEventArgs args)
		{
			// The selected text is one of the names produced by ObtenerTipos, so parsing it back
			// yields the matching enum value.
			_tipoMovimientos = (TiposMovimientos)Enum.Parse (typeof(TiposMovimientos), args.ElementoSeleccionado);
			BotonTipo.Text = args.ElementoSeleccionado;
		}

		private void BotonFecha_Click (object sender, EventArgs e)
		{
			// Opens the picker a month before today when no date has been chosen yet. Otherwise it
			// reopens on the stored date, parsed back from its string form.
			var fragmentoFecha = new Zaltarex.ZaltarexDialogFecha () {
				FechaInicial = string.IsNullOrEmpty (_fecha) 
					? DateTime.Now.AddMonths (-1) 
					: DateTime.Parse (_fecha)
			};
			fragmentoFecha.SeleccionElemento += SeleccionFecha;
			fragmentoFecha.Show (Transaccion, "seleccionarFecha");
		}

		private void SeleccionFecha (object sender, SeleccionElementoEventArgs args)
		{
			// Stored exactly as the dialog returns it. The same string is later sent to the API
			// and parsed when the picker reopens.
			_fecha = args.ElementoSeleccionado;
			BotonFecha.Text = _fecha;
		}

		private void BotonMostrar_Click (object sender, EventArgs e)
		{
			if (!ValidarDatos ())
				return;
			// The "d" format sends the decimal value, so Recargas goes out as "1".
			var tipomovimiento = Enum.Format (typeof(TiposMovimientos), _tipoMovimientos, "d");
			Comunes.MostrarEspera ("Buscando movimientos...", Transaccion);
			Zaltarex.Api.ObtenerMovimientosDia (_fecha, tipomovimiento).AlTerminar (r => {
				Comunes.CerrarEspera ();
				try {
					if (!r.Exitoso) 
						if (!r.Sesion)
							Comunes.MostrarMensaje (r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion ());
						else
							throw new Exception (r.Mensaje);
					else {
						if (r.Resultados [0].Count <= 0)
							throw new Exception("No encontramos movimientos para mostrar");
						var elementos = new System.Collections.Generic.List<MovimientosElemento>();
						foreach (Zaltarex.JSon.Registro reg in r.Resultados[0]) {
							elementos.Add(new MovimientosElemento(reg));
						}
						var fragmento = new Movimientos () { Elementos = elementos };
						Contenido.CargarFragmento (Transaccion, fragmento, "Movimientos dia");
					}
				} catch (Exception ex) {
					var mensaje = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
					Comunes.MostrarMensaje (mensaje, Transaccion, null);
				}
			});
		}

		#endregion

		#region Métodos internos
		private string[] ObtenerTipos ()
		{
			var valoresEnum = Enum.GetValues(typeof(TiposMovimientos));
			var tipos = new string[valoresEnum.Length];
			for (int i = 0; i < valoresEnum.Length; i++) {
				tipos [i] = Enum.GetName (typeof(TiposMovimientos),i);
			}
			return tipos;
		}

		private bool ValidarDatos ()
		{
			// A date must have been picked through the dialog before searching. Otherwise a
			// message is shown and nothing is sent.
			if (string.IsNullOrEmpty (_fecha)) {
				Comunes.MostrarMensaje ("Debe seleccionar una fecha", Transaccion, null);
				return false;
			}
			if (string.IsNullOrEmpty (_tipoMovimientos.ToString ())) {
				Comunes.MostrarMensaje ("Debe seleccionar el tipo de movimientos", Transaccion, null);
				return false;
			}
			return true;
		}
		#endregion
	}
}
