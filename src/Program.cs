/*
 * Picks a start mode from the command line: with no argument it confirms installation and exits,
 * with --banco-pruebas it opens the bench form, and otherwise it turns the second argument into a
 * ParametrosFirma and runs the signing form with it. Parsing needs a $ and at least eighteen
 * &-separated fields in fixed order after it; fewer throw IndexOutOfRangeException before any
 * window opens.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;

namespace appSignFastClientCSharp
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [STAThread] 
        static void Main()
        {
			// Mono posts the end of a synchronous service call to the UI thread's synchronization
			// context, which that same call is blocking: without the context it cannot hang.
			WindowsFormsSynchronizationContext.AutoInstall = false;
			string[] mainArgs = System.Environment.GetCommandLineArgs();
			// Element zero is the executable path, so a length of one means no arguments were
			// passed.
			if (mainArgs != null && mainArgs.Length==1) {
				MessageBox.Show ("SignFastClientMultiplataforma se encuentra instalado correctamente.", "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Information);
				System.Environment.Exit (0);
			}
			// --banco-pruebas opens Form1, the bench screen for the certificate checks.
			if (mainArgs.Length>1 && mainArgs[1] == "--banco-pruebas") {
				Application.Run (new Form1 ());
				return;
			}
			// An empty second argument falls through, and Main returns without showing any window.
			if (mainArgs.Length>1 && !(String.IsNullOrEmpty(mainArgs[1]))) {
				ParametrosFirma modelo = obtenerParametrosFirma (mainArgs);

				Application.EnableVisualStyles ();
				Application.SetCompatibleTextRenderingDefault (false);
				Application.Run (new frmSignFastClient (modelo));
			}
        }

        private static ParametrosFirma obtenerParametrosFirma(string[] args) {
            // Only the text between the first and second $ is used, so for "x$a&b..." the fields
            // come from "a&b...".
            string[] arregloRuta = Regex.Split(args[1], "\\$");
            string[] parametros = Regex.Split(arregloRuta[1], "\\&");
            ParametrosFirma modelo = new ParametrosFirma();
            modelo.TipoProceso = parametros[0];
			modelo.DirectorioEntrada = reemplazarSeparadorUrl(WebUtility.UrlDecode(parametros[1]));
			modelo.DirectorioSalida = reemplazarSeparadorUrl(WebUtility.UrlDecode(parametros[2]));
			modelo.NombreArchivo = parametros[3];
            modelo.NumeroProcesamiento = parametros[4];
            modelo.UrlServidorFirma = parametros[5];
            modelo.AdicionarFirmaHolografica = parametros[6];
            modelo.obtenerImagenHolograficaDesdeServidor = parametros[7];
            modelo.rutaImagenHolograficaServidor = parametros[8];
            modelo.Motivo = parametros[9];
            // Only an exact "U" selects the last page; "u", an empty value or anything else gives
            // PRIMERA.
            if (parametros[10] == "U")
            {
                modelo.Pagina = "ULTIMA";
            }
            else
            {
                modelo.Pagina = "PRIMERA";
            }
		
            modelo.PosicionX = parametros[11];
            modelo.PosicionY = parametros[12];
			modelo.AplicativoInvocador = parametros[13];
            // Subject and message are URL-decoded, while name, URL and flag fields are kept as
            // received.
            modelo.correoElectronicoAsunto = WebUtility.UrlDecode(parametros[14]);
			modelo.correoElectronicoMensaje = WebUtility.UrlDecode(parametros[15]);
			modelo.validarNoRepudio = parametros[16];
			modelo.validarTsl = parametros[17];
			return modelo;
        }

		private static string reemplazarSeparadorUrl(string ruta)
		{
			// For example, "C:»docs»in" becomes "C:/docs/in".
			return ruta.Replace("»","/");
		}
    }
}
