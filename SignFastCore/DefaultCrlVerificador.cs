using System;
using System.Net;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace SignFastCore
{
    /// <summary>
    /// Downloads the CRL from the certificate's CRL address. NV when the certificate is listed, when
    /// the CRL's next update has passed, or when it can't be had.
    /// </summary>
    public class DefaultCrlVerificador : CertificadoVerificador
    {
        public DefaultCrlVerificador(SFCCertificado certificado) : base(certificado)
        {
        }

        public override EstadoCertificadoVerificador validar()
        {
            try
            {
                String urlCrl = SignFastCoreCertificadoUtil.obtenerUrlCrlCertificado(certificado.x509Certificate);
                byte[] datosCrl;
                using (WebClient cliente = new WebClient())
                {
                    datosCrl = cliente.DownloadData(urlCrl);
                }
                X509Crl crl = new X509CrlParser().ReadCrl(datosCrl);

                if (crl.NextUpdate.HasValue && crl.NextUpdate.Value < DateTime.UtcNow)
                {
                    return EstadoCertificadoVerificador.NV;
                }
                if (crl.IsRevoked(DotNetUtilities.FromX509Certificate(certificado.x509Certificate)))
                {
                    return EstadoCertificadoVerificador.NV;
                }
                return EstadoCertificadoVerificador.V;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return EstadoCertificadoVerificador.NV;
            }
        }
    }
}
