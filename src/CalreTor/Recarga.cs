/*
 * Builds a phone top-up request from a brand, an amount and a ten-character number, then hands it
 * to ConfirmarRecarga. Brands, amounts and product keys all come from MenuPrincipal.MontosMarcas.
 * Brands are its distinct Marca values, amounts are the Multiplicador values for the chosen brand,
 * and the product key is the Clave of the matching row. In a multi-brand app the brand button is
 * shown and picking a new brand clears the amount; otherwise the first brand is fixed at start.
 * Choices arrive through list dialogs and stay in two fields until DatosValidos passes.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using System.Linq;
using Android.Runtime;
using Zaltarex;
using Android.Support.V4.App;

namespace CalreTor {
	public class Recarga : Fragment {
		/// <summary>
		/// Both hold the display strings returned by the list dialogs. The amount is emptied
		/// whenever the brand changes.
		/// </summary>
		string _montoSeleccionado;
		string _marcaSeleccionada;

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

		View ViewInterno {
			get; set;
		}

		/// <summary>
		/// Chooses between the two container view types by SDK level; both are returned through
		/// IZaltarexMenu.
		/// </summary>
		public IZaltarexMenu Contenido {
			get {
				if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
					return Activity.FindViewById<ZaltarexContenido>(Resource.Id.container);
				else
					return Activity.FindViewById<ZaltarexContenidoSupport>(Resource.Id.container);
			}
		}

		public Button BotonSeleccionarMarca {
			get {
				return ViewInterno.FindViewById<Button>(Resource.Id.botonSeleccionarMarca);
			}
		}
		Button BotonSeleccionarMonto {
			get {
				return ViewInterno.FindViewById<Button>(Resource.Id.botonSeleccionarMonto);
			}
		}
		Button BotonRecargar {
			get {
				return ViewInterno.FindViewById<Button>(Resource.Id.botonRecargar);
			}
		}
		EditText TextoNumero {
			get {
				return ViewInterno.FindViewById<EditText>(Resource.Id.textoNumero);				
			}
		}
		EditText TextoNumeroConfirmar {
			get {
				return ViewInterno.FindViewById<EditText>(Resource.Id.textoNumeroConfirmar);
			}
		}
		public MenuPrincipal MenuPrincipal {
			get {
				return ((MenuPrincipal)Activity);
			}
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			ViewInterno = inflater.Inflate(Resource.Layout.recarga, container, false);

			BotonSeleccionarMonto.Click += BotonSeleccionarMonto_Click;
			BotonSeleccionarMarca.Click += BotonSeleccionarMarca_Click;
			BotonRecargar.Click += BotonRecargar_Click;
            
			Inicializar();
			
			return ViewInterno;
		}

		void BotonSeleccionarMarca_Click(object sender, EventArgs e) {
			var marcas = ObtenerMarcas();
			var marcasFragment = new ZaltarexDialogLista {
				Titulo = "Seleccionar marca",
				Elementos = marcas
			};
			marcasFragment.SeleccionElemento += listaMarcasFragment_SeleccionElemento;
			marcasFragment.Show(Transaccion, "seleccionarmarca");
		}

		void listaMarcasFragment_SeleccionElemento(object sender, SeleccionElementoEventArgs args) {
			// Picking the current brand again keeps the chosen amount. A new brand clears the
			// amount, because amounts belong to a single brand, and both buttons take that brand's
			// background.
			if (_marcaSeleccionada == args.ElementoSeleccionado) {
				return;
			}
			_marcaSeleccionada = args.ElementoSeleccionado;
			_montoSeleccionado = string.Empty;
			BotonSeleccionarMarca.SetBackgroundResource(ObtenerIdRecurso(_marcaSeleccionada));
			BotonSeleccionarMonto.SetBackgroundResource(ObtenerIdRecurso(_marcaSeleccionada));
			BotonSeleccionarMarca.Text = _marcaSeleccionada;
			BotonSeleccionarMonto.Text = "Seleccionar monto";
		}

		/// <summary>
		/// In a single-brand app the brand selector is left as the layout defines it and the first
		/// catalog brand is used. This needs at least one row in MontosMarcas, or the index throws.
		/// </summary>
		void Inicializar() {
			if (MenuPrincipal.AppMultimarca) {
				BotonSeleccionarMarca.Visibility = ViewStates.Visible;
			} else {
				_marcaSeleccionada = ObtenerMarcas()[0];
			}                      
		}

		void BotonRecargar_Click(object sender, EventArgs e) {
			if (!DatosValidos())
				return;

			var fragmentoConfirmarRecarga = new ConfirmarRecarga {
                Numero = TextoNumero.Text,
				Monto = _montoSeleccionado,
				Producto = ObtenerProducto(_montoSeleccionado),
				Marca = _marcaSeleccionada
            };

			Contenido.CargarFragmento(Transaccion, fragmentoConfirmarRecarga, "Confirmar datos");
		}

		/// <summary>
		/// Checks run in order: amount chosen, number present, exactly 10 characters, confirmation
		/// equal. The first failure shows its message and returns false.
		/// </summary>
		bool DatosValidos() {
			if (string.IsNullOrEmpty(_montoSeleccionado)) {
				Comunes.MostrarMensaje("Para continuar seleccione un monto", Transaccion);
				return false;
			}

			if (string.IsNullOrEmpty(TextoNumero.Text)) {
				Comunes.MostrarMensaje("Para continuar el número no puede estar vacío", Transaccion);
				return false;
			}

			if (TextoNumero.Text.Length != 10) {
				Comunes.MostrarMensaje("El numero debe contener 10 digitos", Transaccion);
				return false;
			}

			if (TextoNumero.Text != TextoNumeroConfirmar.Text) {
				Comunes.MostrarMensaje("El numero confirmado no coincide", Transaccion);
				return false;
			}

			return true;
		}

		void BotonSeleccionarMonto_Click(object sender, EventArgs e) {

			var montosDisponibles = ObtenerMontos();

			var listaMontosFragment = new ZaltarexDialogLista {
				Titulo = "Seleccionar monto...",
				Elementos = montosDisponibles
			};
			listaMontosFragment.SeleccionElemento += listaMontosFragment_SeleccionElemento;
			listaMontosFragment.Show(Transaccion, "seleccionarmonto");
		}

		void listaMontosFragment_SeleccionElemento(object sender, SeleccionElementoEventArgs args) {
			_montoSeleccionado = args.ElementoSeleccionado;
			BotonSeleccionarMonto.Text = _montoSeleccionado;
		}

		/// <summary>
		/// Distinct brands in order of first appearance. Example: rows (A,10), (B,20), (A,50) give
		/// [A, B].
		/// </summary>
		string[] ObtenerMarcas() {
			return
				(from m in MenuPrincipal.MontosMarcas
				 group m by m.Marca into g
				 select g.Key).ToArray();
		}

		/// <summary>
		/// With the rows above and brand A chosen, this gives ["10", "50"]. Before any brand is
		/// chosen, the filter compares each Marca against null.
		/// </summary>
		string[] ObtenerMontos() {
			return (from t in MenuPrincipal.MontosMarcas where t.Marca == _marcaSeleccionada
				select t.Multiplicador).ToArray();
		}

		string ObtenerProducto(string multiplicador) {
			return
				(from t in MenuPrincipal.MontosMarcas where (t.Marca == _marcaSeleccionada && t.Multiplicador == multiplicador)
				 select t.Clave).FirstOrDefault();
		}

		/// <summary>
		/// Each known brand name maps to its own button drawable. Any other name, including null,
		/// falls to the generic one.
		/// </summary>
		int ObtenerIdRecurso(string marca) {
			switch (marca) {
				case "Telcel":
					return Resource.Drawable.boton_telcel;
				case "Movistar":
					return Resource.Drawable.boton_movistar;
				case "Iusacell":
					return Resource.Drawable.boton_iusacel;
				case "Unefon":
					return Resource.Drawable.boton_unefon;
				case "Nextel":
					return Resource.Drawable.boton_nextel;
				default:
					return Resource.Drawable.boton_marca;
			}
		}
	}
}
