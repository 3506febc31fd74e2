/*
 * A request runs Proceso and then ProcesoFinalizado, either on a BackgroundWorker through Iniciar
 * or inline through Ejecutar. A non-null Solicitud returned by ProcesoFinalizado is run the same
 * way, forming a chain. The result arrives through EntregarResultado and reaches the callback
 * given to AlTerminar, and LockEntregaRespuesta lets the two meet in either order.
 */
using System.Threading;
using System.ComponentModel;
using Zaltarex.JSon;

namespace Zaltarex
{
    public delegate void AlEntregarRespuesta(Respuesta res);
    public delegate Solicitud AlEntregarRespuesta2(Respuesta res);
    public delegate Solicitud AlEntregarRespuesta3();
    public delegate Solicitud EjecutarSolicitud();
    public class Solicitud
    {
        internal object LockEntregaRespuesta = new object();
        internal bool DelegadoAsignado = false;
        internal Respuesta Respuesta = null;
        internal bool RespuestaEntregada = false;
        internal AlEntregarRespuesta FunctionEntregarRespuesta;

        public ThreadStart Proceso;
        public EjecutarSolicitud ProcesoFinalizado;

        private bool _iniciado = false;
        private BackgroundWorker _worker;

        public void Iniciar()
        {
            // Prevents a second worker, so AlTerminar may call Iniciar after it has already run.
            if (_iniciado)
                return;
            _iniciado = true;
            _worker = new BackgroundWorker();
            _worker.DoWork += (sender, args) =>
            {
                Proceso();
            };
            _worker.RunWorkerCompleted += (sender, args) =>
            {
                // Runs when Proceso ends; the next request is then started asynchronously in turn.
                var siguiente = ProcesoFinalizado();
                if (siguiente == null) return;
                siguiente.Iniciar();
            };
            _worker.RunWorkerAsync();
        }

        public void EntregarResultado(Respuesta res)
        {
            lock (LockEntregaRespuesta)
            {
                // If the result comes before the callback, it is stored for AlTerminar to hand
                // over later.
                if (!DelegadoAsignado)
                {
                    Respuesta = res;
                    RespuestaEntregada = true;
                }
                else
                {
                    // The callback runs while the lock is held.
                    FunctionEntregarRespuesta(res);
                    this.Respuesta = res;
                }
            }
        }

        public void AlTerminar(AlEntregarRespuesta funcionEntrega)
        {
            Iniciar();
            lock (LockEntregaRespuesta)
            {
                // Checking and registering under the lock means a result delivered in between
                // cannot be missed.
                if (!RespuestaEntregada)
                {
                    FunctionEntregarRespuesta = funcionEntrega;
                    DelegadoAsignado = true;
                    return;
                }
                funcionEntrega(Respuesta);
            }
        }

        public Respuesta Ejecutar()
        {
            // Runs on the calling thread and returns only this request's Respuesta, not that of a
            // chained one.
            Proceso();
            var siguiente = ProcesoFinalizado();
            if (siguiente != null) siguiente.Ejecutar();
            return Respuesta;
        }
        
        
    }

    public class Sesion : Solicitud
    {
        public string Usuario;
        public byte[] Firma;
        public int Cst;
        public string Servidor;
        public string IdAplicacion;
    }
}
