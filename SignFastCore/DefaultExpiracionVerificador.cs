/*
 * Passes a certificate only while the local clock lies inside its validity window.
 * Indecopi2017CertificadoVerificador runs this check first and always.
 */
using System;

namespace SignFastCore
{
    /// <summary>
    /// V while the current date lies between NotBefore and NotAfter.
    /// </summary>
    public class DefaultExpiracionVerificador : CertificadoVerificador
    {
        public DefaultExpiracionVerificador(SFCCertificado certificado) : base(certificado)
        {
        }

        public override EstadoCertificadoVerificador validar()
        {
            DateTime ahora = DateTime.Now;
            // X509Certificate2 gives NotBefore and NotAfter in local time, matching DateTime.Now,
            // and both bounds count as valid.
            if (ahora >= certificado.x509Certificate.NotBefore && ahora <= certificado.x509Certificate.NotAfter)
            {
                return EstadoCertificadoVerificador.V;
            }
            return EstadoCertificadoVerificador.NV;
        }
    }
}
