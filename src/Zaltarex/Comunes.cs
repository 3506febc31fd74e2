/*
 * Shows modal messages and wait dialogs for an activity, using DialogFragment-based dialogs from
 * Honeycomb on and plain AlertDialogs built with the inflater below it. MostrarEspera keeps the
 * dialog it creates so a later CerrarEspera can cancel it.
 */
using Android.Support.V4.App;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using CalreTor;
using FragmentTransaction = Android.Support.V4.App.FragmentTransaction;

namespace Zaltarex
{
	public class Comunes
	{
		private ZaltarexDialogEspera _dialogEspera;
		private AlertDialog _dialogEsperaSupport;
		private readonly LayoutInflater _inflater;
		private readonly Activity _activity;
		/// <summary>
		/// Holds the accept callback of the latest MostrarMensaje call; each call replaces it,
		/// including with null.
		/// </summary>
		private ZaltarexAlertDialog.AceptarClickDelegate _funcionAceptar;

		public Comunes(LayoutInflater inflater, Activity activity)
		{
			_activity = activity;
			_inflater = inflater;
		}

		public void MostrarMensaje(string mensaje, FragmentTransaction transaccion, ZaltarexAlertDialog.AceptarClickDelegate funcionAceptar = null)
		{
			_funcionAceptar = funcionAceptar;

			if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
			{
				var aviso = new ZaltarexAlertDialog
				{
                    Mensaje = mensaje,
					Cancelable = false,
					AceptarClick = _funcionAceptar
				};

				aviso.Show(transaccion, "aviso");
				return;
			}

			// Below Honeycomb nothing is shown when no inflater was supplied.
			if (_inflater != null)
			{
				var builder = new AlertDialog.Builder(_activity);
				builder.SetMessage(mensaje);
				builder.SetCancelable(false);
				builder.SetPositiveButton("Aceptar", AceptarClick);

				var aviso = builder.Create();
				aviso.Show();
			}
		}

		/// <summary>
		/// Routes the positive button to whichever callback the most recent MostrarMensaje stored.
		/// </summary>
		void AceptarClick(object sender, DialogClickEventArgs e)
        {
		    if (_funcionAceptar != null)
		        _funcionAceptar(sender, e);
		}

		public void MostrarEspera(string mensaje, FragmentTransaction transaccion)
		{
			if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
			{
				_dialogEspera = new ZaltarexDialogEspera
				{
					Mensaje = mensaje,
					Cancelable = false
				};

				_dialogEspera.Show(transaccion, "espera");
				return;
			}

			if (_inflater != null)
			{
				// The wait layout is inflated without a parent because the AlertDialog takes it as
				// its content view.
				var vista = _inflater.Inflate(Resource.Layout.dialogo_espera, null);
				vista.FindViewById<TextView>(Resource.Id.mensaje_espera).Text = mensaje;

				var builder = new AlertDialog.Builder(_activity);
				builder.SetView(vista);
				builder.SetCancelable(false);

				_dialogEsperaSupport = builder.Create();
				_dialogEsperaSupport.Show();    
			}

		}

	    public void CerrarEspera()
		{
            // Cancels whichever wait dialogs have been created; both fields keep their references
            // after closing.
            if (_dialogEspera != null)
               _dialogEspera.Dialog.Cancel();
		    
            if (_dialogEsperaSupport != null)
		        _dialogEsperaSupport.Cancel();
		}
	}
}
