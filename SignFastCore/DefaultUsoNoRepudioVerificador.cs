/*
 * Checks the key usage extension for the non-repudiation bit. The policy class runs this check
 * only when validarNoRepudio is set.
 */
using System.Security.Cryptography.X509Certificates;

namespace SignFastCore
{
    /// <summary>
    /// V when the key usage extension holds non-repudiation.
    /// </summary>
    public class DefaultUsoNoRepudioVerificador : CertificadoVerificador
    {
        public DefaultUsoNoRepudioVerificador(SFCCertificado certificado) : base(certificado)
        {
        }

        public override EstadoCertificadoVerificador validar()
        {
            X509Extension extension = certificado.x509Certificate.Extensions["2.5.29.15"];
            if (extension != null && (new X509KeyUsageExtension(extension, extension.Critical).KeyUsages & X509KeyUsageFlags.NonRepudiation) != 0)
            {
                return EstadoCertificadoVerificador.V;
            }
            return EstadoCertificadoVerificador.NV;
        }
    }
}
