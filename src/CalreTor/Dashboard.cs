/*
 * Shows the dashboard's information and notice lists. It reuses lists cached on the host
 * MenuPrincipal activity or, when none are cached, fetches them from the Zaltarex API.
 * OnCreateView inflates the layout and calls MostrarDashboard, which either binds the cached lists
 * or falls through to CargarDashboard; the refresh button calls CargarDashboard directly.
 * CargarDashboard chains three requests in a fixed order (dashboard, products, banks), each
 * started from the previous one's callback, and stores every result on MenuPrincipal.
 * ReportarCompra later reads the bank list from there.
 */
namespace CalreTor
{
    using System;
    using System.Collections.Generic;

    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;

    using Zaltarex;

    public class Dashboard : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Backing field for the Comunes property, which creates it on first read.
        /// </summary>
        private Zaltarex.Comunes _comunes;

        /// <summary>
        /// Casts the host activity, so this fragment only works when hosted by MenuPrincipal; any
        /// other host type makes the cast throw.
        /// </summary>
        public MenuPrincipal MenuPrincipal
        {
            get
            {
                return (MenuPrincipal)Activity;
            }
        }


        /// <summary>
        /// Begins a new transaction on every read, so each wait dialog or message gets a
        /// transaction of its own.
        /// </summary>
        public Android.Support.V4.App.FragmentTransaction Transaccion
        {
            get
            {
                return this.FragmentManager.BeginTransaction();
            }
        }


        public Android.Views.View ViewInterno { get; set; }


        /// <summary>
        /// Built on first read from the activity's inflater, so it needs the fragment to be
        /// attached; the setter lets a caller replace it.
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


        /// <summary>
        /// Each view property searches ViewInterno on every access, so these properties only work
        /// after OnCreateView has assigned it.
        /// </summary>
        public ListView ListaInformacion
        {
            get
            {
                return ViewInterno.FindViewById<ListView>(Resource.Id.dashboardListaInformacion);
            }
        }


        public ListView ListaAvisos
        {
            get
            {
                return ViewInterno.FindViewById<ListView>(Resource.Id.dashboardListaAvisos);
            }
        }


        public LinearLayout GrupoAvisos
        {
            get
            {
                return ViewInterno.FindViewById<LinearLayout>(Resource.Id.dashboardGrupoAvisos);
            }
        }


        public Button BotonActualizar
        {
            get
            {
                return ViewInterno.FindViewById<Button>(Resource.Id.botonActualizar);
            }
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            this.ViewInterno = inflater.Inflate(Resource.Layout.dashboard, container, false);

            // Runs after the inflate because MostrarDashboard reaches the lists through
            // ViewInterno.
            this.MostrarDashboard();

            // A tap always reloads from the service and ignores any lists already cached on
            // MenuPrincipal.
            BotonActualizar.Click += BotonActualizar_Click;

            return this.ViewInterno;
        }


        /// <summary>
        /// Inicializa la visualización del dashboard con los datos precargados durante el inicio de sesión. En caso de que no existan los datos obtiene la informacion mediante un llamado
        /// al servicio.
        /// </summary>
        /// 
        private void MostrarDashboard()
        {
            // A null information list is the only sign that nothing is cached; an empty list still
            // counts as cached and binds as an empty list.
            if (this.MenuPrincipal.ListaElementosInformacion == null)
            {
                this.CargarDashboard();
                return;
            }

            var adapter = new DashboardInformacionAdapter(this.Activity);
            adapter.CargarElementos(this.MenuPrincipal.ListaElementosInformacion);
            this.ListaInformacion.Adapter = adapter;

            // Assumes ListaElementosAvisos is non-null whenever the information list is, as
            // CargarDashboard sets both together; with no notices the group keeps its layout
            // visibility.
            if (this.MenuPrincipal.ListaElementosAvisos.Count == 0)
            {
                return;
            }

            this.GrupoAvisos.Visibility = ViewStates.Visible;

            var adapterAvisos = new DashboardAvisoAdapter(this.Activity);
            adapterAvisos.CargarElementos(this.MenuPrincipal.ListaElementosAvisos);
            this.ListaAvisos.Adapter = adapterAvisos;
        }


        /// <summary>
        /// Inicializa la visualización del dashboard consultando la informacion mediante un llamado al servicio.
        /// </summary>
        /// 
        private void CargarDashboard()
        {
            // Read before the chain starts, because both the product and the bank requests pass
            // the app name.
            var nombreApp = Resources.GetString(Resource.String.NombreApp);

            // This single wait dialog stays up across all three chained requests; the success path
            // after the bank load and each failure branch below close it.
            this.Comunes.MostrarEspera("Actualizando...", Transaccion);
            Zaltarex.Api.ObtenerDashboard().AlTerminar(r =>
            {
                try
                {
                    // A failure with Sesion false means the session is gone, so the message's
                    // callback logs out; other failures are thrown so that the catch at the end
                    // reports them.
                    if (!r.Exitoso)
                    {
                        if (!r.Sesion)
                        {
                            this.Comunes.CerrarEspera();
                            this.Comunes.MostrarMensaje(r.Mensaje, this.Transaccion, (s, a) => this.MenuPrincipal.CerrarSesion());
                            return;
                        }

                        throw new Exception(r.Mensaje);
                    }
                    
                    // Resultados is a list of result sets. Set 0 holds the information rows and
                    // must be non-empty; set 1, when present, holds the notices.
                    if (r.Resultados.Count <= 0)
                    {
                        throw new Exception("Ocurrio un error al actualizar la información.");
                    }

                    if (r.Resultados[0].Count <= 0)
                    {
                        throw new Exception("Ocurrio un error al actualizar la información.");
                    }

                    // Both cached lists are replaced and the notices group is hidden before
                    // refilling. A refresh that returns no notices therefore hides the old ones.
                    MenuPrincipal.ListaElementosInformacion = new List<DashboardInformacionElemento>();
                    MenuPrincipal.ListaElementosAvisos = new List<DashboardAvisoElemento>();
                    this.GrupoAvisos.Visibility = ViewStates.Gone;

                    foreach (var t in r.Resultados[0])
                    {
                        MenuPrincipal.ListaElementosInformacion.Add(new DashboardInformacionElemento(t));
                    }

                    var adapter = new DashboardInformacionAdapter(this.Activity);
                    adapter.CargarElementos(MenuPrincipal.ListaElementosInformacion);
                    ListaInformacion.Adapter = adapter;

                    // Notices are optional. With fewer than two result sets, or an empty second
                    // set, the group stays hidden.
                    if (r.Resultados.Count >= 2)
                    {
                        if (r.Resultados[1].Count > 0)
                        {
                            foreach (var t in r.Resultados[1])
                            {
                                MenuPrincipal.ListaElementosAvisos.Add(new DashboardAvisoElemento(t));
                            }

                            this.GrupoAvisos.Visibility = ViewStates.Visible;

                            var adapterAvisos = new DashboardAvisoAdapter(this.Activity);
                            adapterAvisos.CargarElementos(MenuPrincipal.ListaElementosAvisos);
                            ListaAvisos.Adapter = adapterAvisos;
                        }
                    }

                    // Starts only after the dashboard lists are bound, so a failure from here on
                    // still leaves them on screen while the error is reported.
                    var obtenerMontos = Zaltarex.Api.ObtenerProductos(nombreApp);
                    obtenerMontos.AlTerminar(rp =>
                    {
                        try
                        {
                            if (!rp.Exitoso)
                            {
                                if (!rp.Sesion)
                                {
                                    this.Comunes.CerrarEspera();
                                    this.Comunes.MostrarMensaje(rp.Mensaje, this.Transaccion, (s, a) => this.MenuPrincipal.CerrarSesion());
                                    return; 
                                }

                                throw new Exception(rp.Mensaje);
                            }

                            if (rp.Resultados.Count <= 0)
                            {
                                throw new Exception("Ocurrio un error al obtener los montos disponibles, intentelo mas tarde");
                            }

                            if (rp.Resultados[0].Count <= 0)
                            {
                                throw new Exception("Ocurrio un error al obtener los montos disponibles, intentelo mas tarde");
                            }

                            // Replaces the whole list, mapping the Marca, Multiplicador and Clave
                            // columns of each row in result set 0.
                            this.MenuPrincipal.MontosMarcas = new List<MontosMarcas>();
                            foreach (var reg in rp.Resultados[0])
                            {
                                this.MenuPrincipal.MontosMarcas.Add(new MontosMarcas(){
                                                                                        Marca = reg["Marca"],
                                                                                        Multiplicador = reg["Multiplicador"],
                                                                                        Clave = reg["Clave"]
                                                                                    });
                            }

                            // Banks are fetched last. ReportarCompra builds its bank picker and
                            // resolves bank ids from BancosDisponibles.
                            var obtenerBancos = Zaltarex.Api.ObtenerBancos(nombreApp);
                            obtenerBancos.AlTerminar(rb =>
                            {
                                try
                                {
                                    if(!rb.Exitoso)
                                    {
                                        if(!rb.Sesion)
                                        {
                                            this.Comunes.CerrarEspera();
                                            this.Comunes.MostrarMensaje(rb.Mensaje, this.Transaccion, (s, a) => this.MenuPrincipal.CerrarSesion() );
                                            return;
                                        }
                                        else
                                            throw new Exception(rb.Mensaje);
                                    }

                                    // Result set 0 must contain at least one bank; an empty set is
                                    // reported as an error.
                                    if(rb.Resultados[0].Count <= 0)
                                    {
                                        throw new Exception("No se lograron obtener los bancos, por favor intentelo mas tarde.");
                                    }

                                    // Replaced as a whole, so a refresh never leaves banks from an
                                    // earlier load in the list.
                                    this.MenuPrincipal.BancosDisponibles = new List<BancosId>();
                                    foreach(var reg in rb.Resultados[0])
                                    {
                                        this.MenuPrincipal.BancosDisponibles.Add( new BancosId(){
                                                                                                    Id = reg["Id"],
                                                                                                    Nombre = reg["Nombre"]
                                                                                                });
                                    }

                                    // Closing the wait dialog here is the only successful end of
                                    // the whole chain.
                                    this.Comunes.CerrarEspera();
                                }
                                catch(Exception exc)
                                {
                                    this.Comunes.CerrarEspera();
                                    // Prefers the inner exception's message when there is one, so
                                    // a wrapped error shows its underlying cause.
                                    var mensaje = exc.InnerException != null ? exc.InnerException.Message : exc.Message;
                                    // In this method every message's callback, failures and
                                    // session loss alike, calls CerrarSesion when the user
                                    // dismisses it.
                                    this.Comunes.MostrarMensaje(mensaje, this.Transaccion, (s, a) => this.MenuPrincipal.CerrarSesion());
                                }
                            });
                        }
                        catch(Exception exce)
                        {
                            this.Comunes.CerrarEspera();
                            // Same inner-first message choice as the bank step.
                            var mensaje = exce.InnerException == null ? exce.Message : exce.InnerException.Message;
                            this.Comunes.MostrarMensaje(mensaje, this.Transaccion, (s, a) => this.MenuPrincipal.CerrarSesion());
                        }
                    });
                }
                catch (Exception ex)
                {
                    this.Comunes.CerrarEspera();
                    var mensaje = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
                    // Catches failures from the dashboard step itself, including the explicit
                    // throws above for a failed call or empty result sets.
                    this.Comunes.MostrarMensaje(mensaje, this.Transaccion, (s, a) => this.MenuPrincipal.CerrarSesion());
                }
            });
        }


        private void BotonActualizar_Click(object sender, System.EventArgs e)
        {
            // Each tap opens a new wait dialog and restarts the full three-request chain.
            this.CargarDashboard();
        }
    }
}
