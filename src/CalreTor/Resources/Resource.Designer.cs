#pragma warning disable 1591

[assembly: global::System.Reflection.AssemblyVersionAttribute("1.0.0.0")]

namespace CalreTor {

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues()
		{
		}
		
		public class Attribute {
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f050002
			public const int colorfondo = 2131034114;
			
			// aapt resource value: 0x7f050004
			public const int colorletras = 2131034116;
			
			// aapt resource value: 0x7f050000
			public const int colorprincipal = 2131034112;
			
			// aapt resource value: 0x7f050003
			public const int colorsecundario = 2131034115;
			
			// aapt resource value: 0x7f050001
			public const int colorseleccionboton = 2131034113;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int boton_menu = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int icono = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int logo = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int selector_boton = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int selector_boton_amarillo = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int selector_boton_azul = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int selector_boton_naranja = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int selector_boton_rojo = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int selector_boton_verde = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int selector_item_movimientos = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int selector_item_movimientos_amarillo = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int selector_item_movimientos_azul = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int selector_item_movimientos_naranja = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int selector_item_movimientos_rojo = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int selector_item_movimientos_verde = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int selector_list_item = 2130837519;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f070027
			public const int Contenedor = 2131165223;
			
			// aapt resource value: 0x7f07001e
			public const int Contenido = 2131165214;
			
			// aapt resource value: 0x7f07002d
			public const int ContenidoDrawer = 2131165229;
			
			// aapt resource value: 0x7f070028
			public const int Menu = 2131165224;
			
			// aapt resource value: 0x7f07002a
			public const int MenuButton = 2131165226;
			
			// aapt resource value: 0x7f070025
			public const int MenuItem = 2131165221;
			
			// aapt resource value: 0x7f070029
			public const int MenuListView = 2131165225;
			
			// aapt resource value: 0x7f070001
			public const int MovimientosItem = 2131165185;
			
			// aapt resource value: 0x7f07002b
			public const int TituloVentana = 2131165227;
			
			// aapt resource value: 0x7f07000c
			public const int botonActualizar = 2131165196;
			
			// aapt resource value: 0x7f070042
			public const int botonBalanceDia = 2131165250;
			
			// aapt resource value: 0x7f07003c
			public const int botonBanco = 2131165244;
			
			// aapt resource value: 0x7f070006
			public const int botonCambiar = 2131165190;
			
			// aapt resource value: 0x7f07001b
			public const int botonCambiarPassword = 2131165211;
			
			// aapt resource value: 0x7f07003d
			public const int botonCapturarFicha = 2131165245;
			
			// aapt resource value: 0x7f07000a
			public const int botonConfirmar = 2131165194;
			
			// aapt resource value: 0x7f070039
			public const int botonEnviar = 2131165241;
			
			// aapt resource value: 0x7f070005
			public const int botonFecha = 2131165189;
			
			// aapt resource value: 0x7f07001d
			public const int botonIniciarSesion = 2131165213;
			
			// aapt resource value: 0x7f070004
			public const int botonMostrar = 2131165188;
			
			// aapt resource value: 0x7f070040
			public const int botonMovimientosDia = 2131165248;
			
			// aapt resource value: 0x7f070041
			public const int botonMovimientosTelefono = 2131165249;
			
			// aapt resource value: 0x7f070034
			public const int botonRecargar = 2131165236;
			
			// aapt resource value: 0x7f070019
			public const int botonReportarCompra = 2131165209;
			
			// aapt resource value: 0x7f070037
			public const int botonSeleccionarMarca = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int botonSeleccionarMonto = 2131165240;
			
			// aapt resource value: 0x7f07001c
			public const int botonSugerencias = 2131165212;
			
			// aapt resource value: 0x7f07002f
			public const int botonTipo = 2131165231;
			
			// aapt resource value: 0x7f07001a
			public const int botonTraspaso = 2131165210;
			
			// aapt resource value: 0x7f070043
			public const int botonUltimosDepositos = 2131165251;
			
			// aapt resource value: 0x7f07003f
			public const int botonUltimosMovimientos = 2131165247;
			
			// aapt resource value: 0x7f070024
			public const int checkSesion = 2131165220;
			
			// aapt resource value: 0x7f07002c
			public const int contenido = 2131165228;
			
			// aapt resource value: 0x7f07001f
			public const int frameLayout1 = 2131165215;
			
			// aapt resource value: 0x7f07000e
			public const int grupoAvisos = 2131165198;
			
			// aapt resource value: 0x7f07003e
			public const int imagenCapturada = 2131165246;
			
			// aapt resource value: 0x7f070020
			public const int linearLayout1 = 2131165216;
			
			// aapt resource value: 0x7f07000f
			public const int listaAvisos = 2131165199;
			
			// aapt resource value: 0x7f070000
			public const int listaConceptos = 2131165184;
			
			// aapt resource value: 0x7f070046
			public const int listaDepositos = 2131165254;
			
			// aapt resource value: 0x7f07000d
			public const int listaInformacion = 2131165197;
			
			// aapt resource value: 0x7f07002e
			public const int listaMovimientos = 2131165230;
			
			// aapt resource value: 0x7f07000b
			public const int listaResumen = 2131165195;
			
			// aapt resource value: 0x7f070017
			public const int progressBar = 2131165207;
			
			// aapt resource value: 0x7f07003a
			public const int textoAutorizacion = 2131165242;
			
			// aapt resource value: 0x7f070010
			public const int textoAviso = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int textoBanco = 2131165201;
			
			// aapt resource value: 0x7f07003b
			public const int textoComentario = 2131165243;
			
			// aapt resource value: 0x7f070044
			public const int textoComentarios = 2131165252;
			
			// aapt resource value: 0x7f070002
			public const int textoConcepto = 2131165186;
			
			// aapt resource value: 0x7f070045
			public const int textoDestino = 2131165253;
			
			// aapt resource value: 0x7f070012
			public const int textoEstado = 2131165202;
			
			// aapt resource value: 0x7f070015
			public const int textoFecha = 2131165205;
			
			// aapt resource value: 0x7f070032
			public const int textoFolio = 2131165234;
			
			// aapt resource value: 0x7f070014
			public const int textoImporte = 2131165204;
			
			// aapt resource value: 0x7f070026
			public const int textoItem = 2131165222;
			
			// aapt resource value: 0x7f070018
			public const int textoMensaje = 2131165208;
			
			// aapt resource value: 0x7f070013
			public const int textoMovimiento = 2131165203;
			
			// aapt resource value: 0x7f070016
			public const int textoNota = 2131165206;
			
			// aapt resource value: 0x7f070035
			public const int textoNumero = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int textoNumeroConfirmar = 2131165238;
			
			// aapt resource value: 0x7f070023
			public const int textoPassword = 2131165219;
			
			// aapt resource value: 0x7f070007
			public const int textoPasswordAnterior = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int textoPasswordNuevo = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int textoPasswordNuevoConfirmar = 2131165193;
			
			// aapt resource value: 0x7f070033
			public const int textoTelefonoMovimientos = 2131165235;
			
			// aapt resource value: 0x7f070030
			public const int textoTipo = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int textoTransaccion = 2131165233;
			
			// aapt resource value: 0x7f070022
			public const int textoUsuario = 2131165218;
			
			// aapt resource value: 0x7f070003
			public const int textoValor = 2131165187;
			
			// aapt resource value: 0x7f070021
			public const int view2 = 2131165217;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Balance = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int BalanceItem = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int BalanceOpciones = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int CambiarPassword = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int ConfirmarRecarga = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int ConfirmarRecargaItem = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int Dashboard = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int DashboardAvisoItem = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int DashboardInformacionItem = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int DepositoItem = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int Espera = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int Herramientas = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int InicioSesion = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int MenuItem = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int MenuPrincipal = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int MenuPrincipalSupport = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int Movimientos = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int MovimientosDia = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int MovimientosItem = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int MovimientosTelefono = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int Recarga = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int ReportarCompra = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int Reportes = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int Splash = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int Sugerencias = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int Traspaso = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int UltimosDepositos = 2130903066;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040001
			public const int direccionServidor = 2130968577;
			
			// aapt resource value: 0x7f040005
			public const int modoDesarrollo = 2130968581;
			
			// aapt resource value: 0x7f040000
			public const int nombreAplicacion = 2130968576;
			
			// aapt resource value: 0x7f040002
			public const int nombreArchivoDatos = 2130968578;
			
			// aapt resource value: 0x7f040004
			public const int passwordInvitado = 2130968580;
			
			// aapt resource value: 0x7f040003
			public const int usuarioInvitado = 2130968579;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f060000
			public const int boton_app = 2131099648;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
