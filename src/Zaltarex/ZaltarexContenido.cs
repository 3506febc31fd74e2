using System;
using Android.Content;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using CalreTor;

namespace Zaltarex
{
    /// <summary>
    /// Content frame that slides right by up to the menu's width to reveal the menu. It opens or
    /// closes by drag, by fling, or by setting Abrir or AbrirAnimado.
    /// </summary>
    public class ZaltarexContenido : FrameLayout, IZaltarexMenu
    {
        #region Atributos
        /// <summary>
        /// Serán utilizados para determinar la posición inicial del evento 'Press'.
        /// </summary>
        int _inicioX = -1, _inicioY = -1;

        /// <summary>
        /// Set at once by EstablecerAbierto. Outside a drag, EstablecerNuevoOffSet also sets it
        /// when the offset reaches either end.
        /// </summary>
        bool _abrir = false;

        /// <summary>
        /// Indica la posición del menú.
        /// </summary>
        int _contentOffsetX = 0;

        /// <summary>
        /// Indica el estado del menú antes de iniciar el seguimiento.
        /// </summary>
        bool _estadoAntesSeguimiento = false;

        /// <summary>
        /// Indica si el evento press continua divido en varios paquetes.
        /// </summary>
        bool _siguiendo = false;
        /// <summary>
        /// Indica si inserta el seguimiento.
        /// </summary>
        bool _preSiguiendo = false;
        /// <summary>
        /// Desbordamiento antes de activar el evento 'Press'
        /// </summary>
        private int _desbordamiento;
        /// <summary>
        /// Desbordamiento de paginación antes de activar el evento 'Press'
        /// </summary>
        private int _desbordamientoPaginacion;
        /// <summary>
        /// Indica la velocidad minima para activar el evento 'Flinn'
        /// </summary>
        int _minFlingVelocity;
        /// <summary>
        /// Indica la velocidad máxima para activar el evento 'Flinn'
        /// </summary>
        int _maximaVelocidadLanzamiento;

        /// <summary>
        /// Realiza la animación de Abrir / Cerrar menú.
        /// </summary>
        Android.Animation.ValueAnimator _animador;
        /// <summary>
        /// Implementa una aceleración para el movimiento de Abrir / Cerrar menú.
        /// </summary>
        Android.Animation.ITimeInterpolator _interpolador;
        /// <summary>
        /// Captura la velocidad del evento 'Touch'.
        /// </summary>
        VelocityTracker _velocidadSeguimiento;
        /// <summary>
        /// Inserta los cambios realizados al director de fragmentos.
        /// </summary>
        Android.Support.V4.App.FragmentTransaction _transaccion;
        #endregion

        #region Constructores
        public ZaltarexContenido(Context context) : base(context) { Inicializar(); }
        public ZaltarexContenido(Context context, IAttributeSet attrs) : base(context, attrs) { Inicializar(); }
        public ZaltarexContenido(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Inicializar(); }
        #endregion

        #region Propiedades

        /// <summary>
        /// Looked up on every access rather than cached.
        /// </summary>
        View Contenido { get { return FindViewById(Resource.Id.contenido); } }
        View Menu { get { return FindViewById(Resource.Id.menu_zaltarex1); } }

        TextView TituloVentana { get { return FindViewById<TextView>(Resource.Id.contenido_titulo); } }

        /// <summary>
        /// Indica el desplazamiento máximo del menú.
        /// </summary>
        int MaxOffset
        {
            // Zero until the menu has been laid out.
            get { return Menu.Width; }
        }
        /// <summary>
        /// Indica si esta de cerrado o abierto.
        /// </summary>
        public bool Abrir
        {
            get { return _abrir; }
            set { EstablecerAbierto(value, false); }
        }
        /// <summary>
        /// Indica si esta abierto o no; al asignarlo se anima el cambio.
        /// </summary>
        public bool AbrirAnimado
        {
            get { return _abrir; }
            set { EstablecerAbierto(value, true); }
        }

        /// <summary>
        /// Indica cual es el fragmento actual activo.
        /// </summary>
        public Fragment FragmentoActual { get; set; }
        #endregion

        #region Metodos
        void Inicializar()
        {
            // System thresholds already scaled to the screen density.
            var viewConfiguration = Android.Views.ViewConfiguration.Get(this.Context);
            this._desbordamiento = viewConfiguration.ScaledTouchSlop;
            this._desbordamientoPaginacion = viewConfiguration.ScaledPagingTouchSlop;
            this._minFlingVelocity = viewConfiguration.ScaledMinimumFlingVelocity;
            this._maximaVelocidadLanzamiento = viewConfiguration.ScaledMaximumFlingVelocity;

            // Los colores de la sobra del menú.
            int[] colors = { Android.Graphics.Color.Argb(144, 0, 0, 0).ToArgb(), Android.Graphics.Color.Argb(0, 0, 0, 0).ToArgb() };
            var gradient = new Android.Graphics.Drawables.GradientDrawable(Android.Graphics.Drawables.GradientDrawable.Orientation.RightLeft, colors);

            var contentScrimPaint = new Android.Graphics.Paint();
            contentScrimPaint.Color = Android.Graphics.Color.Black;
            contentScrimPaint.AntiAlias = true;
        }

        /// <summary>
        /// The offset is clamped to 0..MaxOffset; with MaxOffset 300, 350 gives 300 and -20 gives
        /// 0. OffsetLeftAndRight takes a delta, so _contentOffsetX must always match where the
        /// content really is.
        /// </summary>
        void EstablecerNuevoOffSet(int newOffset)
        {
            int oldOffset = this._contentOffsetX;
            this._contentOffsetX = Math.Min(Math.Max(0, newOffset), MaxOffset);

            var contentOffset = this._contentOffsetX - oldOffset;

            Contenido.OffsetLeftAndRight(contentOffset);

            // During a drag the state is not flipped here; the Up event decides.
            if (!this._siguiendo && this._abrir && this._contentOffsetX == 0)
                this._abrir = false;
            else if (!this._siguiendo && !this._abrir && this._contentOffsetX == this.MaxOffset)
                this._abrir = true;

            this.Invalidate();
        }

        /// <summary>
        /// Returns true once a single-pointer gesture is horizontal, goes the right way and passes
        /// the paging slop; tracking starts at that point. A Down event never intercepts, it only
        /// records the start.
        /// </summary>
        bool CapturarMovimiento(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
            {
                _inicioX = (int)ev.GetX();
                _inicioY = (int)ev.GetY();

                int ancho = this.Resources.DisplayMetrics.WidthPixels;

                // When closed, a touch starting beyond the screen width is ignored.
                if (!this._abrir && this._inicioX > ancho)
                    return false;

                // The previous tracker is recycled before a new one is obtained.
                _velocidadSeguimiento?.Recycle();
                _velocidadSeguimiento = VelocityTracker.Obtain();
                _velocidadSeguimiento.AddMovement(ev);

                this._preSiguiendo = true;
                this._estadoAntesSeguimiento = this._abrir;

                return false;
            }

            if (ev.Action == MotionEventActions.Up)
                this._preSiguiendo = this._siguiendo = false;

            if (!this._preSiguiendo)
                return false;


            // Never null here, because _preSiguiendo is set only after Obtain.
            _velocidadSeguimiento.AddMovement(ev);

            if (ev.Action == MotionEventActions.Move)
            {
                // A wrong direction or too much vertical drift drops the gesture until the next
                // Down.
                if (!DireccionMovimientoCorrecta(ev))
                {
                    this._preSiguiendo = false;
                    return false;
                }

                // Straight-line distance from the start; for example, dx 12 and dy 5 give 13,
                // below a slop of 16, so the gesture keeps waiting.
                var distancia = Math.Sqrt(Math.Pow(ev.GetX() - this._inicioX, 2) + Math.Pow(ev.GetY() - this._inicioY, 2));
                if (distancia < _desbordamientoPaginacion)
                    return false;
            }

            // The start is reset to where tracking begins, so drag offsets are measured from here,
            // not from the Down point.
            _inicioX = (int)ev.GetX();
            _inicioY = (int)ev.GetY();
            this._siguiendo = true;

            return true;
        }

        private bool DireccionMovimientoCorrecta(MotionEvent e)
        {
            // A closed menu accepts only rightward moves and an open one only leftward moves.
            // Vertical drift must stay under the touch slop.
            return ((_estadoAntesSeguimiento ? e.GetX() <= _inicioX : e.GetX() >= _inicioX) && Math.Abs(e.GetY() - _inicioY) < this._desbordamiento);
        }

        private void AnimacionFinalizada(object sender, EventArgs e)
        {
            // Listeners are removed and the animator is dropped before finishing, so the next open
            // or close starts a fresh one.
            this._animador.RemoveAllListeners();
            this._animador = null;
            AbriCerrarFinalizado();
        }
        private void ActualizarAnimacion(object sender, Android.Animation.ValueAnimator.AnimatorUpdateEventArgs e)
        {
            this.EstablecerNuevoOffSet((int)e.Animation.AnimatedValue);
        }

        /// <summary>
        /// Once open or close settles, only the visible side takes input. A pending fragment swap
        /// is committed only now, after the menu has finished moving.
        /// </summary>
        private void AbriCerrarFinalizado()
        {
            HabilitarMenu(_abrir);
            HabilitarContenido(!_abrir);

            if (_transaccion != null && !_transaccion.IsEmpty)
            {
                _transaccion.Commit();
                _transaccion = null;
            }
        }

        private void CerrarTeclado()
        {
            var input = (Android.Views.InputMethods.InputMethodManager)this.Context.GetSystemService(Context.InputMethodService);
            // The keyboard is hidden only when an input method is taking text.
            if (!input.IsAcceptingText)
                return;
            input.HideSoftInputFromWindow(WindowToken, 0);
        }

        private void HabilitarMenu(bool habilitar)
        {
            HabilitarView(Menu, habilitar);
        }
        private void HabilitarContenido(bool habilitar)
        {
            HabilitarView(Contenido.FindViewById(Resource.Id.contenido_zaltarex), habilitar);
        }
        /// <summary>
        /// Sets Enabled on the view and, recursively, on all its descendants.
        /// </summary>
        private void HabilitarView(View view, bool habilitar)
        {
            view.Enabled = habilitar;

            if (!(view is ViewGroup))
                return;

            var viewGroup = (ViewGroup)view;
            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                HabilitarView(viewGroup.GetChildAt(i), habilitar);
            }
        }
        #endregion

        private void EstablecerAbierto(bool opened, bool animated = true)
        {
            // Set before animating, so Abrir already reads the target state during the animation.
            this._abrir = opened;


            if (!animated)
            {
                this.EstablecerNuevoOffSet(opened ? MaxOffset : 0);
                AbriCerrarFinalizado();
            }
            else
            {
                // A running animation is cancelled so that two animators never drive the offset at
                // once.
                if (_animador != null)
                {
                    this._animador.Cancel();
                    this._animador = null;
                }

                // La animación usa un interpolador que desacelera al final.
                _interpolador = new ZaltarexInterpolador();
                // Starts from the current offset, so a released drag continues from where the
                // content is.
                _animador = Android.Animation.ValueAnimator.OfInt(this._contentOffsetX, opened ? this.MaxOffset : 0);
                _animador.SetInterpolator(_interpolador);
                _animador.SetDuration(this.Context.Resources.GetInteger(Android.Resource.Integer.ConfigShortAnimTime));

                _animador.Update += this.ActualizarAnimacion;
                _animador.AnimationEnd += this.AnimacionFinalizada;
                _animador.Start();
            }
        }

        /// <summary>
        /// Cierra el teclado, captura los movimientos.
        /// </summary>
        /// <param name="ev"></param>
        /// <returns></returns>
        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Runs on every intercepted touch event.
            CerrarTeclado();

            // Multi-touch gestures are never intercepted.
            if (ev.PointerCount == 1)
                return this.CapturarMovimiento(ev);

            return false;
        }
        /// <summary>
        /// En base con el Interceptar movimientos, se realiza el INICIAR EL MENÚ.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnTouchEvent(MotionEvent e)
        {
            //Si hay un evento cuando se asigna un toque abrimos o cerramos 
            if (e.Action == MotionEventActions.Down)
            {
                // Down is always consumed so the rest of the gesture reaches this view.
                this.CapturarMovimiento(e);
                return true;
            }

            // Until tracking starts, events are consumed but move nothing.
            if (!this._siguiendo && !this.CapturarMovimiento(e))
                return true;

            if (e.Action != MotionEventActions.Move || DireccionMovimientoCorrecta(e))
                this._velocidadSeguimiento.AddMovement(e);

            //Realiza el movimiento del frame zaltarex_menu.
            if (e.Action == MotionEventActions.Move)
            {
                // Uses the oldest batched sample when the event carries history.
                float x = e.HistorySize > 0 ? e.GetHistoricalX(0) : e.GetX();

                // The offset is the distance dragged since tracking began. From open it counts
                // down; for example, with MaxOffset 300 and 120 px dragged, the offset is 180.
                int intOffset = (int)Math.Round(Math.Abs(x - _inicioX));
                this.EstablecerNuevoOffSet(this._estadoAntesSeguimiento ? MaxOffset - Math.Min(MaxOffset, intOffset) : Math.Max(0, intOffset));

                // While dragging, only the side being revealed accepts input.
                HabilitarMenu(!this._estadoAntesSeguimiento);
                HabilitarContenido(this._estadoAntesSeguimiento);
            }
            else if (e.Action == MotionEventActions.Up && this._estadoAntesSeguimiento == this._abrir)
            {
                // Velocity is in pixels per second, capped at the system maximum.
                this._velocidadSeguimiento.ComputeCurrentVelocity(1000, _maximaVelocidadLanzamiento);

                // A fast fling toggles regardless of position. Otherwise the menu snaps by half of
                // MaxOffset; with MaxOffset 300, closed and dragged to 160, it opens. Exactly half
                // keeps the current state.
                if (Math.Abs(_velocidadSeguimiento.XVelocity) > _minFlingVelocity)
                {
                    this.EstablecerAbierto(!_abrir, true);
                }
                else
                {
                    // Pasa la mitad de la pantalla?
                    if (!_abrir && _contentOffsetX > MaxOffset / 2)
                        this.EstablecerAbierto(true, true);
                    else if (_abrir && _contentOffsetX < MaxOffset / 2)
                        this.EstablecerAbierto(false, true);
                    else
                        this.EstablecerAbierto(_abrir, true);
                }

                this._preSiguiendo = this._siguiendo = false;
            }

            return true;
        }

        /// <summary>
        /// Carga un fragmento con la transacción respectiva.
        /// </summary>
        /// <param name="transaccion">Transacción que ejecuta los cambios fragmento.</param>
        /// <param name="fragmento">Fragmento es el que se actualizara.</param>
        /// <param name="tituloVentana">Titulo de la ventana</param>
        public void CargarFragmento(FragmentTransaction transaccion, Fragment fragmento, string tituloVentana)
        {
            // If the fragment's type matches the current one, the menu only closes. The
            // transaction is not used and the title stays the same.
            if (FragmentoActual != null && FragmentoActual.GetType().Equals(fragmento.GetType()))
            {
                AbrirAnimado = false;
                return;
            }

            // The transaction is kept and committed by AbriCerrarFinalizado once the closing
            // animation ends.
            _transaccion = transaccion;
            _transaccion.Replace(Resource.Id.contenido_zaltarex, fragmento);

            this.AbrirAnimado = false;
            FragmentoActual = fragmento;
            TituloVentana.Text = tituloVentana;
        }

        #region private class
        /// <summary>
        /// La aceleración se basa en una ecuación de quinta potencia más 1.
        /// </summary>      
        private class ZaltarexInterpolador : Java.Lang.Object, Android.Animation.ITimeInterpolator
        {
            /// <summary>
            /// (t-1)^5+1 maps 0 to 0 and 1 to 1, and 0.5 to about 0.97, so the motion starts fast
            /// and slows at the end.
            /// </summary>
            public float GetInterpolation(float input)
            {
                return (float)Math.Pow(input - 1, 5) + 1.0f;
            }
        }
        #endregion
    }
    #region abreviatura
    public static class Extenciones
    {
        public static Android.Graphics.Bitmap ObtenerBitmap(this string fileName, int width, int height)
        {
            // First we get the the dimensions of the file on disk
            Android.Graphics.BitmapFactory.Options options = new Android.Graphics.BitmapFactory.Options { InJustDecodeBounds = true };
            // The first decode only fills OutWidth and OutHeight.
            Android.Graphics.BitmapFactory.DecodeFile(fileName, options);

            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;

            int inSampleSize = 1;

            if (outHeight > height || outWidth > width)
            {
                // Divides the shorter side by its target. For example, 4000x3000 into 800x600
                // gives 3000/600 = 5.
                inSampleSize = outWidth > outHeight
                                   ? outHeight / height
                                   : outWidth / width;
            }

            // Now we will load the image and have BitmapFactory resize it for us.
            options.InSampleSize = inSampleSize;
            options.InJustDecodeBounds = false;
            return Android.Graphics.BitmapFactory.DecodeFile(fileName, options);
        }

        public static int ToInt32(this string texto)
        {
            // An empty string gives 0. Other non-numeric text makes Convert.ToInt32 throw, and
            // null throws on Length.
            if (texto.Length == 0)
                return 0;
            else
                return Convert.ToInt32(texto);
        }
        public static decimal ToDecimal(this string texto)
        {
            return Convert.ToDecimal(texto);
        }

        /// <summary>
        /// Numbers map to true when nonzero, so "2" gives true and "0" gives false. Other text must
        /// read "true" or "false" in any case, or Convert.ToBoolean throws.
        /// </summary>
        public static bool ToBoolean(this string texto)
        {
            int r;
            if (!int.TryParse(texto, out r))
                return Convert.ToBoolean(texto);

            return ToBoolean(r);
        }
        public static bool ToBoolean(this int texto)
        {
            return Convert.ToBoolean(texto);
        }
    }
    #endregion
}
