/*
 * Shows the reports menu as a fragment inside MenuPrincipal's container and wires five buttons.
 * Three of them just load option fragments for the day balance, movements by phone and movements
 * by day; the other two query the Api for the latest deposits or movements, turn the first result
 * set into element lists and load a list fragment. Both queries share one flow: a wait dialog,
 * closed when the call finishes, then either the list, an error message, or a message whose accept
 * button logs out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.App;
using Android.Support.V4.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Zaltarex;
using Zaltarex.JSon;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace CalreTor
{
    public class Reportes : Fragment
    {
        /// <summary>
        /// The cast fails if this fragment is attached to any other activity type.
        /// </summary>
        public MenuPrincipal MenuPrincipal => (MenuPrincipal)Activity;

        public FragmentTransaction Transaccion => FragmentManager.BeginTransaction();

        private Comunes _comunes;
        public Comunes Comunes {
            get {
                if (_comunes != null) return _comunes;

                // Built lazily because Activity is only available once the fragment is attached.
                _comunes = new Comunes(Activity.LayoutInflater, Activity);

                return _comunes;
            }

            set { _comunes = value; }
        }

        /// <summary>
        /// Set in OnCreateView; the button properties read from it, so they can only be used after
        /// the view is inflated.
        /// </summary>
        public View ViewInterno { get; set; }

        public IZaltarexMenu Contenido {
            get {
                return Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb ? (IZaltarexMenu)Activity.FindViewById<ZaltarexContenido>(Resource.Id.container) : Activity.FindViewById<ZaltarexContenidoSupport>(Resource.Id.container);
            }
        }

        public View BotonUltimosMovimientos => ViewInterno.FindViewById<View>(Resource.Id.boton_movimiento);

        public View BotonMovimientosDia => ViewInterno.FindViewById<View>(Resource.Id.boton_seleccion);

        public View BotonMovimientosTelefono => ViewInterno.FindViewById<View>(Resource.Id.boton_buscar);

        public View BotonBalanceDia => ViewInterno.FindViewById<View>(Resource.Id.boton_reporte);

        public Button BotonUltimosDepositos => ViewInterno.FindViewById<Button>(Resource.Id.boton_depositos);

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
             // attachToRoot is false because the fragment manager adds the returned view to the
             // container itself.
             ViewInterno = inflater.Inflate (Resource.Layout.reportes, container, false);

            BotonUltimosMovimientos.Click += BotonUltimosMovimientos_Click;
            BotonMovimientosDia.Click += BotonMovimientosDia_Click;
            BotonMovimientosTelefono.Click += BotonMovimientosTelefono_Click;
            BotonBalanceDia.Click += BotonBalanceDia_Click;
            BotonUltimosDepositos.Click += BotonUltimosDepositos_Click;

            return ViewInterno;
        }

        private void BotonUltimosDepositos_Click(object sender, EventArgs e)
        {
            Comunes.MostrarEspera("Buscando depositos", Transaccion);

            // The callback closes the wait dialog first, so it is gone whichever branch follows.
            Api.ObtenerUltmosDepositos().AlTerminar(r =>
            {
                Comunes.CerrarEspera();

                try
                {
                    if (!r.Exitoso)
                    {
                        // When the result reports Sesion, its message is thrown into the catch
                        // below and shown as a plain message; otherwise the message is shown with
                        // an accept action that logs out.
                        if (r.Sesion) throw new Exception(r.Mensaje);

                        Comunes.MostrarMensaje(r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion());

                        return;
                    }

                    // Only the first result set is read; an empty one is turned into an exception
                    // so the catch shows the no-deposits text.
                    if (r.Resultados[0].Count <= 0)
                        throw new Exception("No encontramos depositos para mostrar");

                    var depositos = new List<DepositoElemento>();

                    foreach (var renglon in r.Resultados[0])
                    {
                        // Each row of the result set becomes one DepositoElemento built from that
                        // row.
                        depositos.Add(new DepositoElemento(renglon));
                    }

                    var ultimosDepositos = new UltimosDepositos { Elementos = depositos };
                    Contenido.CargarFragmento(Transaccion, ultimosDepositos, "Ultimos depósitos");
                }
                catch (Exception ex)
                {
                    // An inner exception's message is preferred over the outer one when present.
                    var mensaje = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
                    Comunes.MostrarMensaje(mensaje, Transaccion);
                }
            });
        }

        private void BotonBalanceDia_Click(object sender, EventArgs e)
        {
            var balanceOpciones = new BalanceOpciones();
            Contenido.CargarFragmento(Transaccion, balanceOpciones, "Opciones balance");
        }

        private void BotonMovimientosTelefono_Click(object sender, EventArgs e)
        {
            var movimientosTelefono = new MovimientosTelefono();
            Contenido.CargarFragmento(Transaccion, movimientosTelefono, "Opciones movimientos");
        }

        private void BotonMovimientosDia_Click(object sender, EventArgs e)
        {
            var movimientosDia = new MovimientosDia();
            Contenido.CargarFragmento(Transaccion, movimientosDia, "Opciones movimientos");
        }

        private void BotonUltimosMovimientos_Click(object sender, EventArgs e)
        {
            Comunes.MostrarEspera("Buscando movimientos...", Transaccion);

            Api.ObtenerUltimosMovimientos().AlTerminar(r =>
            {
                Comunes.CerrarEspera();

                try
                {
                    if (!r.Exitoso)
                    {
                        // Same branching as the deposits query: Sesion sends the message to the
                        // catch, and any other failure offers logout on accept.
                        if (r.Sesion) throw new Exception(r.Mensaje);

                        Comunes.MostrarMensaje(r.Mensaje, Transaccion, (s, a) => MenuPrincipal.CerrarSesion());

                        return;
                    }

                    // An empty first result set is reported through the catch as the no-movements
                    // text.
                    if (r.Resultados[0].Count <= 0)
                        throw new Exception("No encontramos movimientos para mostrar");

                    var movimientosEntidades = new List<MovimientosElemento>();

                    foreach (var renglon in r.Resultados[0])
                    {
                        movimientosEntidades.Add(new MovimientosElemento(renglon));
                    }

                    var movimientos = new Movimientos { Elementos = movimientosEntidades };
                    Contenido.CargarFragmento(Transaccion, movimientos, "Ultimos movimientos");
                }
                catch (Exception ex)
                {
                    string mensaje = ex.InnerException == null ? ex.Message : ex.InnerException.Message;
                    Comunes.MostrarMensaje(mensaje, Transaccion);
                }
            });
        }
    }
}
