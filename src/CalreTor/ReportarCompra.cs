/*
 * Collects a purchase report (bank, deposit date, folio, authorization, amount, comment and an
 * optional photo of the slip) and sends it through the Zaltarex API. The bank and date come from
 * dialogs whose handlers store the chosen text in private fields and show it on the buttons. The
 * photo comes from MenuPrincipal.TomarFoto and arrives through its ImagenRecibida event.
 * BotonEnviar_Click validates, uploads the image first when there is one, then reports the
 * purchase with the returned image URL and the bank id looked up by name in
 * MenuPrincipal.BancosDisponibles, which the dashboard load fills.
 */
namespace CalreTor
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using Android.Widget;
    using Android.OS;
    using Android.App;
    using Android.Content;
    using Android.Views;
    using Android.Text.Style;
    using Android.Text;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.Graphics.Drawables.Shapes;

    using Zaltarex;
    using Zaltarex.JSon;

    public class ReportarCompra : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Bank display name as chosen in the dialog; the id is resolved from it only at send time.
        /// </summary>
        private string _bancoSeleccionado;

        /// <summary>
        /// Date text exactly as the date dialog returned it; it is sent unchanged and parsed back
        /// with DateTime.Parse to seed the dialog on the next tap.
        /// </summary>
        private string _fechaSeleccionada;

        /// <summary>
        /// Local path of the captured photo. Empty means no photo, which validation accepts only
        /// for some banks.
        /// </summary>
        private string _rutaImagen;

        private Comunes _comunes;

        /// <summary>
        /// Begins a new transaction on every read, so each dialog and message gets its own.
        /// </summary>
        public Android.Support.V4.App.FragmentTransaction Transaccion
        {
            get
            {
                return this.FragmentManager.BeginTransaction();
            }
        }


        /// <summary>
        /// Created on first read from the activity's inflater, so it needs the fragment to be
        /// attached.
        /// </summary>
        public Zaltarex.Comunes Comunes
        {
            get
            {
                if (this._comunes != null)
                {
                    return this._comunes;
                }

                this._comunes = new Zaltarex.Comunes(this.Activity.LayoutInflater, this.Activity);
                return this._comunes;
            }

            set
            {
                this._comunes = value;
            }
        }


        public Android.Views.View ViewInterno { get; set; }


        public MenuPrincipal MenuPrincipal
        {
            get
            {
                return ((MenuPrincipal)(Activity));
            }
        }


        /// <summary>
        /// All view properties search ViewInterno on each access and only work after OnCreateView
        /// has set it.
        /// </summary>
        public Android.Widget.Button BotonCapturarFicha
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonCapturarFicha);
            }
        }


        public Android.Widget.ImageView ImagenCapturada
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.ImageView>(Resource.Id.imagenCapturada);
            }
        }


        public Android.Widget.Button BotonEnviar
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonEnviar);
            }
        }


        public Android.Widget.Button BotonBanco
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonBanco);
            }
        }


        public Android.Widget.Button BotonFecha
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.Button>(Resource.Id.botonFecha);
            }
        }


        public Android.Widget.EditText TextoFolio
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.EditText>(Resource.Id.editTextFolio);
            }
        }


        public Android.Widget.EditText TextoAutorizacion
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.EditText>(Resource.Id.editTextAutorizacion);
            }
        }


        public Android.Widget.EditText TextoImporte
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.EditText>(Resource.Id.editTextImporte);
            }
        }


        public Android.Widget.EditText TextoComentario
        {
            get
            {
                return ViewInterno.FindViewById<Android.Widget.EditText>(Resource.Id.editTextComentario);
            }
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            this.ViewInterno = inflater.Inflate(Resource.Layout.reportarcompra, container, false);

            BotonBanco.Click += BotonBanco_Click;
            BotonFecha.Click += BotonFecha_Click;
            BotonCapturarFicha.Click += BotonCapturarFicha_Click;
            BotonEnviar.Click += BotonEnviar_Click;

            return this.ViewInterno;
        }


        private void BotonFecha_Click(object sender, EventArgs e)
        {
            // Opens on the previous choice or, when nothing has been chosen yet, on the date one
            // month before today.
            var dateDialog = new ZaltarexDialogFecha(){FechaInicial = String.IsNullOrEmpty(_fechaSeleccionada) ? DateTime.Now.AddMonths(-1) : DateTime.Parse(_fechaSeleccionada)};
            // A new dialog and subscription are created on every tap, so each handler only ever
            // serves its own dialog.
            dateDialog.SeleccionElemento += dateDialog_SeleccionElemento;
            dateDialog.Show(this.Transaccion, "seleccionfecha");
        }


        private void dateDialog_SeleccionElemento(object sender, SeleccionElementoEventArgs args)
        {
            _fechaSeleccionada = args.ElementoSeleccionado;
            BotonFecha.Text = _fechaSeleccionada;
        }


        private void BotonBanco_Click(object sender, EventArgs e)
        {
            // The bank names come from MenuPrincipal.BancosDisponibles, which is filled at the end
            // of the dashboard's load chain.
            var bancosDialog = new ZaltarexDialogLista() { 
                                                            Titulo = "Seleccionar banco...",
                                                            Elementos = this.ObtenerBancos()
                                                        };
            bancosDialog.SeleccionElemento += bancosDialog_SeleccionBanco;
            bancosDialog.Show(this.Transaccion, "seleccionBancos");
        }


        private void BotonCapturarFicha_Click(object sender, EventArgs e)
        {
            // A GUID in the file name gives each capture a distinct file instead of overwriting
            // the previous one.
            var nombreImagen = string.Format("ficha_{0}.jpg", Guid.NewGuid().ToString());
            // Unsubscribing before subscribing keeps exactly one handler attached even after
            // repeated taps, so a single photo is not processed twice.
            this.MenuPrincipal.ImagenRecibida -= MenuPrincipal_ImagenRecibida;
            this.MenuPrincipal.ImagenRecibida += MenuPrincipal_ImagenRecibida;
            this.MenuPrincipal.TomarFoto(nombreImagen);
        }


        private void MenuPrincipal_ImagenRecibida(object sender, ImagenRecibidaEventArgs args)
        {
            ((MenuPrincipal)sender).ImagenRecibida -= MenuPrincipal_ImagenRecibida;
            // The handler has just detached itself, so it runs once per capture request. The
            // preview is scaled to the image view's current height and the screen width, and 500
            // is used as the width when Resources is null.
            int height = this.ImagenCapturada.Height;
            int width = this.Resources != null ? this.Resources.DisplayMetrics.WidthPixels : 500;

            using(var p = Extenciones.ObtenerBitmap(args.RutaImagen, width, height))
            {
                this.ImagenCapturada.SetImageBitmap(p);
            }

            // The path is stored only after the preview is set, so validation counts a photo only
            // once it has been shown.
            this._rutaImagen = args.RutaImagen;
        }


        /// <summary>
        /// Declared async void so it can await the network calls on worker threads while the
        /// dialogs and messages are updated afterward from this handler.
        /// </summary>
        private async void BotonEnviar_Click(object sender, EventArgs e)
        {
            if(this.ValidarDatos())
            {
                var urlImagen = string.Empty;
                Zaltarex.JSon.Respuesta res = null;

                if(!String.IsNullOrEmpty(_rutaImagen))
                {
                    this.Comunes.MostrarEspera("Enviando imagen...", this.Transaccion);
                    // Runs the upload on a worker thread; on success its Mensaje is used as the
                    // image URL sent with the report.
                    await Task.Run(()=>res = Zaltarex.Api.SubirArchivo(_rutaImagen).Ejecutar());
                    
                    this.Comunes.CerrarEspera();
                    if(!res.Exitoso)
                    {
                        // When Sesion is false the message's callback logs out. Other upload
                        // failures only show the message, and the method returns before the report
                        // is sent.
                        if(!res.Sesion)
                        {
                            this.Comunes.MostrarMensaje(res.Mensaje, this.Transaccion, (s, a)=> this.MenuPrincipal.CerrarSesion() );    
                        }
                        else
                            this.Comunes.MostrarMensaje(res.Mensaje, this.Transaccion);

                        return;
                    }
                    urlImagen = res.Mensaje;
                }
                this.Comunes.MostrarEspera("Enviando información...", this.Transaccion);
                // With no photo, urlImagen stays empty. The bank id is looked up from the chosen
                // name, and the date is sent as the dialog text unchanged.
                await Task.Run(()=>res = Zaltarex.Api.ReportarCompra(ObtenerIdBanco(_bancoSeleccionado), this.TextoFolio.Text, this.TextoAutorizacion.Text, this.TextoImporte.Text, this._fechaSeleccionada, urlImagen, this.TextoComentario.Text).Ejecutar() );

                this.Comunes.CerrarEspera();
                // A failed report only shows the message and leaves the form as it is.
                if(!res.Exitoso)
                {                    
                    this.Comunes.MostrarMensaje(res.Mensaje, this.Transaccion);
                    return;
                }

                // On success, dismissing the message calls MenuPrincipal.CargarContenido with 3.
                this.Comunes.MostrarMensaje(res.Mensaje, this.Transaccion, (ea, d) => { this.MenuPrincipal.CargarContenido(3);} );
            }
        }


        private void bancosDialog_SeleccionBanco(object sender, SeleccionElementoEventArgs args)
        {
            _bancoSeleccionado = args.ElementoSeleccionado;
            BotonBanco.Text = _bancoSeleccionado;
        }


        /// <summary>
        /// Checks run in the order shown and stop at the first failure, so only one message
        /// appears; folio and comment are never required.
        /// </summary>
        private bool ValidarDatos()
        {
            if(String.IsNullOrEmpty(TextoAutorizacion.Text))
            {
                Comunes.MostrarMensaje("Por favor ingresar número de autorización", this.Transaccion);
                return false;
            }

            if(String.IsNullOrEmpty(TextoImporte.Text))
            {
                Comunes.MostrarMensaje("Por favor ingresar importe", this.Transaccion);
                return false;
            }

            if(String.IsNullOrEmpty(_bancoSeleccionado))
            {
                Comunes.MostrarMensaje("Por favor seleccionar un banco", this.Transaccion);
                return false;
            }

            if(String.IsNullOrEmpty(_fechaSeleccionada))
            {
                Comunes.MostrarMensaje("Por favor seleccionar la fecha del depósito", this.Transaccion);
                return false;
            }

            // The photo is required unless the chosen bank name contains one of two listed
            // substrings. This is a plain substring match on the displayed name.
            if(String.IsNullOrEmpty(_rutaImagen) && !_bancoSeleccionado.Contains("Banamex") && !_bancoSeleccionado.Contains("Bancomer"))
            {
                Comunes.MostrarMensaje("Por favor capturar la imagen de la ficha", this.Transaccion);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Projects the bank names in list order; the dialog's selection is later mapped back to an
        /// id by name.
        /// </summary>
        private string[] ObtenerBancos()
        {
            var res = from t in MenuPrincipal.BancosDisponibles
                      select t.Nombre;

            return res.ToArray();
        }


        /// <summary>
        /// Matches the exact display name and returns the first match's id, or the default value
        /// when no bank has that name.
        /// </summary>
        private string ObtenerIdBanco(string nombre)
        {
            return (from t in MenuPrincipal.BancosDisponibles
                    where t.Nombre == nombre
                    select t.Id).FirstOrDefault();
        }
    }
}
