using System;

namespace SignFastCore
{
    /// <summary>
    /// The INDECOPI 2017 policy: expiry is always checked, the TSL and non-repudiation only when
    /// turned on, and the CRL unless turned off.
    /// </summary>
    public class Indecopi2017CertificadoVerificador
    {
        public bool validarTsl = false;
        public bool validarCrl = true;
        public bool validarNoRepudio = false;
        public bool validarTslDesdeArchivo = false;
        public String rutaArchivoTsl;
        /// <summary>
        /// The message of the last check: the rule that failed, or that the certificate is valid.
        /// </summary>
        public String respuestaVerificacion;

        private SFCCertificado certificado;

        public Indecopi2017CertificadoVerificador(SFCCertificado certificado)
        {
            this.certificado = certificado;
        }

        public bool esValidoParaFirmar()
        {
            respuestaVerificacion = verificar(true, new DefaultExpiracionVerificador(certificado), "El certificado seleccionado no está vigente.")
                ?? verificar(validarTsl, new DefaultTslVerificador(certificado, validarTslDesdeArchivo ? rutaArchivoTsl : null), "El certificado seleccionado no fue emitido por una entidad de la TSL de INDECOPI.")
                ?? verificar(validarCrl, new DefaultCrlVerificador(certificado), "El certificado seleccionado está revocado o no se pudo comprobar su CRL.")
                ?? verificar(validarNoRepudio, new DefaultUsoNoRepudioVerificador(certificado), "El certificado seleccionado no tiene el uso de no repudio.");

            if (respuestaVerificacion != null)
            {
                return false;
            }
            respuestaVerificacion = "El certificado seleccionado es válido para firmar.";
            return true;
        }

        public String obtenerMensajeRespuestaVerificacion()
        {
            return respuestaVerificacion;
        }

        /// <summary>
        /// The message when the rule is on and not met; null otherwise.
        /// </summary>
        private String verificar(bool activo, CertificadoVerificador verificador, String mensaje)
        {
            if (activo && verificador.validar() != EstadoCertificadoVerificador.V)
            {
                return mensaje;
            }
            return null;
        }
    }
}
