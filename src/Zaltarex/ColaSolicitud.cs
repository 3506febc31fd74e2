/*
 * Chains asynchronous Solicitud calls and callbacks so that each step runs only after the previous
 * one has delivered its Respuesta. Delegates wait in funciones. Siguiente takes the first one,
 * runs it on a BackgroundWorker with the last response, and, if it returns a new Solicitud, waits
 * for that request's AlTerminar before taking the next. _ultimaRespuesta is the state passed
 * between steps. _espera is signalled when the queue runs dry or Detener is called, so a thread
 * blocked in Esperar then receives the last response.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using Zaltarex.JSon;

namespace Zaltarex
{
    public class ColaSolicitud
    {
        private List<System.Delegate> funciones;

        /// <summary>
        /// This parameterless form auto-starts, so each Continuar that takes a delegate begins
        /// processing at once.
        /// </summary>
        public ColaSolicitud() : this(true)
        {
            
        }

        private bool _iniciado;
        private Respuesta _ultimaRespuesta = null;

        /// <summary>
        /// When this is false, delegates only accumulate until Iniciar is called.
        /// </summary>
        private bool autoiniciar = true;
        /// <summary>
        /// Starts unsignalled so Esperar blocks until LiberarEspera sets it.
        /// </summary>
        private AutoResetEvent _espera = new AutoResetEvent(false);

        public ColaSolicitud(bool autoiniciar)
        {
            this.funciones = new List<Delegate>();
            this.autoiniciar = autoiniciar;
        }
        /// <summary>
        /// Creates an auto-starting queue and sends the first request; the returned queue is ready
        /// for chained Continuar calls.
        /// </summary>
        public static ColaSolicitud Iniciar(Solicitud solicitud)
        {
            var colaSolicitud = new ColaSolicitud();
            colaSolicitud.Continuar(solicitud);
            return colaSolicitud;
        }

        public void Detener()
        {
            lock (funciones)
            {
                // Clearing the list stops further steps; a step already running still calls
                // Siguiente, which then finds the queue empty and signals again.
                funciones.Clear();
                LiberarEspera();
                _iniciado = false;
            }
        }

        public void Iniciar()
        {
            // The _iniciado check stops a repeated call from starting a second chain while one is
            // already running.
            lock (funciones)
                if (!_iniciado)
                {
                    _iniciado = true;
                    _espera.Reset();
                    Siguiente();
                }
        }

        #region Continuar
        /// <summary>
        /// Permite ejecutar una solicitud y esperar el resultado antes de continuar con la siguiente.
        /// </summary>
        /// <param name="solicitud">Solicitud a ejecutar.</param>
        /// <returns></returns>
        public ColaSolicitud Continuar(Solicitud solicitud)
        {
            lock (funciones)
            {
                // The queue is marked as running before the request goes out, so delegates added
                // afterwards wait in the list instead of starting Siguiente early.
                _iniciado = true;
                _espera.Reset();
            }
            // When the request finishes, its response becomes the input of the next queued
            // delegate.
            solicitud.AlTerminar((Respuesta r) =>
            {
                _ultimaRespuesta = r;
                Siguiente();
            });
            return this;
        }
        /// <summary>
        /// Permite tomar la respuesta de la ejecución anterior y procesarla con el método declardo en 'funcion'.
        /// </summary>
        /// <param name="funcion">Método que procesará la respuesta.</param>
        /// <returns></returns>
        public ColaSolicitud Continuar(AlEntregarRespuesta funcion)
        {
            lock (funciones)
                funciones.Add(funcion);
            if (autoiniciar)
                Iniciar();
            return this;
        }

        /// <summary>
        /// Permite tomar la respuesta de la ejecución anterio y permite generar una 'Solitud' que será ejecutada.
        /// </summary>
        /// <param name="funcion">Método que procesará la respuesta.</param>
        /// <returns></returns>
        public ColaSolicitud Continuar(AlEntregarRespuesta2 funcion)
        {
            lock (funciones)
                funciones.Add(funcion);
            if (autoiniciar)
                Iniciar();

            return this;
        }

        /// <summary>
        /// Permite ejecutar una 'Solicitud' que será elaborada en el método declarado en 'funcion'.
        /// </summary>
        /// <param name="funcion">Método que procesará el resultado.</param>
        /// <returns></returns>
        public ColaSolicitud Continuar(AlEntregarRespuesta3 funcion)
        {
            lock (funciones)
                funciones.Add(funcion);
            if (autoiniciar)
                Iniciar();
            return this;
        }
        #endregion

        private Type SiguienteDelegado()
        {
            if (funciones.Count > 0)
                return funciones[0].GetType();
            return null;
        }

        private void Siguiente()
        {
            Delegate funcion;

            // The delegate is taken out under the lock so two completions cannot run the same
            // step; an empty queue ends the chain and releases Esperar.
            lock (funciones)
                if (funciones.Count > 0)
                {
                    funcion = funciones[0];
                    funciones.RemoveAt(0);
                }
                else
                {
                    LiberarEspera();
                    return;
                }

            #region Nueva instrucción
            Solicitud siguienteSolicitud = null;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (object sender, DoWorkEventArgs args) =>
            {
                // Exact type checks choose the kind of step: AlEntregarRespuesta only consumes the
                // response, AlEntregarRespuesta2 may return a follow-up request built from it, and
                // AlEntregarRespuesta3 builds one without any input.
                if (funcion.GetType() == typeof(AlEntregarRespuesta))
                {
                    ((AlEntregarRespuesta)funcion)(_ultimaRespuesta);
                }
                else if (funcion.GetType() == typeof(AlEntregarRespuesta2))
                {
                    siguienteSolicitud = ((AlEntregarRespuesta2)funcion)(_ultimaRespuesta);
                }
                else if (funcion.GetType() == typeof(AlEntregarRespuesta3))
                {
                    siguienteSolicitud = ((AlEntregarRespuesta3)funcion)();
                }
            };

            worker.RunWorkerCompleted += (object sender, RunWorkerCompletedEventArgs args) =>
            {
                // An exception thrown by the delegate becomes an error Respuesta carrying its
                // message, so later steps still run and receive it.
                if (args.Error != null)
                    _ultimaRespuesta = Respuesta.GenerarError(args.Error.Message);

                // A null request leaves nothing to wait for, so the chain moves straight on;
                // otherwise the next step waits for that request's response.
                if (siguienteSolicitud == null)
                {
                    Siguiente();
                    return;
                }

                siguienteSolicitud.AlTerminar((Respuesta r) =>
                    {
                        _ultimaRespuesta = r;
                        Siguiente();
                    });
            };
            worker.RunWorkerAsync();
            #endregion
        }

        #region Hilos
        public void LiberarEspera()
        {
            // Clearing _iniciado lets a later Iniciar or Continuar start the chain again.
            _iniciado = false;

            _espera.Set();
        }
        public Respuesta Esperar()
        {
            _espera.WaitOne();
            // Returns whatever response the last finished step left, which may be an error
            // Respuesta.
            return _ultimaRespuesta;
        }

        #endregion
    }

}
