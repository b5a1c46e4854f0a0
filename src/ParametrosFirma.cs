/*
 * Holds one signing request as plain strings, which obtenerParametrosFirma fills from the command
 * line and frmSignFastClient receives; nothing here parses or checks them, so flags, coordinates
 * and page choice stay text.
 */
using System;

namespace appSignFastClientCSharp
{
    public class ParametrosFirma
    {
        public String TipoProceso { get; set; }
        /// <summary>
        /// Arrives URL-decoded, with each » already turned into a slash.
        /// </summary>
        public String DirectorioEntrada { get; set; }
        public String DirectorioSalida { get; set; }
        public String NombreArchivo { get; set; }
        public String NumeroProcesamiento { get; set; }
        public String UrlServidorFirma { get; set; }
        public String AdicionarFirmaHolografica { get; set; }
        public String Motivo { get; set; }
        /// <summary>
        /// Only ever holds ULTIMA or PRIMERA, derived from a one-letter code.
        /// </summary>
        public String Pagina { get; set; }
        public String PosicionX { get; set; }
        public String PosicionY { get; set; }
        public String AplicativoInvocador { get; set; }
        public String correoElectronicoAsunto { get; set; }
        public String correoElectronicoMensaje { get; set; }
        public String obtenerImagenHolograficaDesdeServidor { get; set; }
        public String rutaImagenHolograficaServidor { get; set; }
        public String validarNoRepudio { get; set; }
        public String validarTsl { get; set; }
        public String validarCrl { get; set; }
    }
}
