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
			
			// aapt resource value: 0x7f020010
			public const int bg_item_confirmar_recarga = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int bg_item_confirmar_recarga_iusacell = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int bg_item_confirmar_recarga_movistar = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int bg_item_confirmar_recarga_nextel = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int bg_item_confirmar_recarga_telcel = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int bg_item_confirmar_recarga_unefon = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int boton_iusacel = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int boton_marca = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int boton_movistar = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int boton_nextel = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int boton_telcel = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int boton_unefon = 2130837531;
			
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
			
			// aapt resource value: 0x7f070047
			public const int balanceListaConceptos = 2131165255;
			
			// aapt resource value: 0x7f070048
			public const int boton_buscar = 2131165256;
			
			// aapt resource value: 0x7f070049
			public const int boton_depositos = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public const int boton_menu = 2131165258;
			
			// aapt resource value: 0x7f07004b
			public const int boton_movimiento = 2131165259;
			
			// aapt resource value: 0x7f07004c
			public const int boton_reporte = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public const int boton_seleccion = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public const int botonBusquedaFecha = 2131165262;
			
			// aapt resource value: 0x7f07004f
			public const int botonBusquedaMostrarResultado = 2131165263;
			
			// aapt resource value: 0x7f070050
			public const int botonCambiarContraseña = 2131165264;
			
			// aapt resource value: 0x7f070051
			public const int BotonEnviar = 2131165265;
			
			// aapt resource value: 0x7f070052
			public const int BotonFecha = 2131165266;
			
			// aapt resource value: 0x7f070053
			public const int BotonIniciarSesion = 2131165267;
			
			// aapt resource value: 0x7f070054
			public const int BotonMostrar = 2131165268;
			
			// aapt resource value: 0x7f070055
			public const int BotonTipo = 2131165269;
			
			// aapt resource value: 0x7f070056
			public const int BotonTraspaso = 2131165270;
			
			// aapt resource value: 0x7f070057
			public const int container = 2131165271;
			
			// aapt resource value: 0x7f070058
			public const int contenido_titulo = 2131165272;
			
			// aapt resource value: 0x7f070059
			public const int contenido_zaltarex = 2131165273;
			
			// aapt resource value: 0x7f07005a
			public const int dashboardGrupoAvisos = 2131165274;
			
			// aapt resource value: 0x7f07005b
			public const int dashboardListaAvisos = 2131165275;
			
			// aapt resource value: 0x7f07005c
			public const int dashboardListaInformacion = 2131165276;
			
			// aapt resource value: 0x7f07005d
			public const int drawer = 2131165277;
			
			// aapt resource value: 0x7f07005e
			public const int editTextAutorizacion = 2131165278;
			
			// aapt resource value: 0x7f07005f
			public const int editTextComentario = 2131165279;
			
			// aapt resource value: 0x7f070060
			public const int editTextFolio = 2131165280;
			
			// aapt resource value: 0x7f070061
			public const int editTextImporte = 2131165281;
			
			// aapt resource value: 0x7f070062
			public const int EditTextPassword = 2131165282;
			
			// aapt resource value: 0x7f070063
			public const int EditTextUsuario = 2131165283;
			
			// aapt resource value: 0x7f070064
			public const int lblAviso = 2131165284;
			
			// aapt resource value: 0x7f070065
			public const int lblConcepto = 2131165285;
			
			// aapt resource value: 0x7f070066
			public const int lblValor = 2131165286;
			
			// aapt resource value: 0x7f070067
			public const int ListaDepositos = 2131165287;
			
			// aapt resource value: 0x7f070068
			public const int mensaje_espera = 2131165288;
			
			// aapt resource value: 0x7f070069
			public const int menu = 2131165289;
			
			// aapt resource value: 0x7f07006a
			public const int menu_basico_etiqueta = 2131165290;
			
			// aapt resource value: 0x7f07006b
			public const int menu_zaltarex1 = 2131165291;
			
			// aapt resource value: 0x7f07006c
			public const int passwordAnterior = 2131165292;
			
			// aapt resource value: 0x7f07006d
			public const int passwordConfirmar = 2131165293;
			
			// aapt resource value: 0x7f07006e
			public const int passwordNuevo = 2131165294;
			
			// aapt resource value: 0x7f07006f
			public const int SesionCheckBox = 2131165295;
			
			// aapt resource value: 0x7f070070
			public const int TextoComentarios = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int TextoDestino = 2131165297;
			
			// aapt resource value: 0x7f070072
			public const int TextoImporte = 2131165298;
			
			// aapt resource value: 0x7f070073
			public const int TextoTelefono = 2131165299;
			
			// aapt resource value: 0x7f070074
			public const int textViewBanco = 2131165300;
			
			// aapt resource value: 0x7f070075
			public const int textViewEstado = 2131165301;
			
			// aapt resource value: 0x7f070076
			public const int textViewFechaDeposito = 2131165302;
			
			// aapt resource value: 0x7f070077
			public const int textViewImporte = 2131165303;
			
			// aapt resource value: 0x7f070078
			public const int textViewMovimiento = 2131165304;
			
			// aapt resource value: 0x7f070079
			public const int textViewNotaDeposito = 2131165305;
			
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
			
			// aapt resource value: 0x7f03001b
			public const int balance = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int confirmarrecarga = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int dashboard = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int depositoitem = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int detallepassword = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int dialogo_espera = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int ElementoBalance = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int ElementoConfirmarRecarga = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int ElementoDashboardAviso = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int ElementoDashboardInformacion = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int herramientas = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int inicio_sesion = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int menu_principal = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int menu_principal_android4 = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int MenuBasico = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int movimientos = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int opcionesbalance = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int recarga = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int reportarcompra = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int reportes = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int splash = 2130903087;
			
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
			
			// aapt resource value: 0x7f040006
			public const int archivoInicioSesion = 2130968582;
			
			// aapt resource value: 0x7f040007
			public const int desarrollo = 2130968583;
			
			// aapt resource value: 0x7f040008
			public const int desarrolloPassword = 2130968584;
			
			// aapt resource value: 0x7f040009
			public const int desarrolloUsuario = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int NombreApp = 2130968586;
			
			// aapt resource value: 0x7f04000b
			public const int perfilUsuario = 2130968587;
			
			// aapt resource value: 0x7f04000c
			public const int UrlCorreoSugerencias = 2130968588;
			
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
