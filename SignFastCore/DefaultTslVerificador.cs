using System;
using System.Configuration;
using System.Xml;
using Org.BouncyCastle.X509;

namespace SignFastCore
{
    /// <summary>
    /// V when the certificate was issued by one of the certificates of the trust list (TSL, ETSI
    /// TS 119 612), proved by the certificate's signature. The TSL is read from the given file or,
    /// without one, from the address in the urlTslIndecopi setting.
    /// </summary>
    public class DefaultTslVerificador : CertificadoVerificador
    {
        private String rutaArchivoTsl;

        public DefaultTslVerificador(SFCCertificado certificado, String rutaArchivoTsl = null) : base(certificado)
        {
            this.rutaArchivoTsl = rutaArchivoTsl;
        }

        public override EstadoCertificadoVerificador validar()
        {
            try
            {
                XmlDocument tsl = new XmlDocument();
                tsl.Load(rutaArchivoTsl ?? ConfigurationManager.AppSettings["urlTslIndecopi"]);
                XmlNamespaceManager espacios = new XmlNamespaceManager(tsl.NameTable);
                espacios.AddNamespace("tsl", "http://uri.etsi.org/02231/v2#");

                X509Certificate certificadoFirmante = new X509CertificateParser().ReadCertificate(certificado.x509Certificate.RawData);
                foreach (XmlNode nodo in tsl.SelectNodes("//tsl:TrustServiceProvider/tsl:TSPServices/tsl:TSPService/tsl:ServiceInformation/tsl:ServiceDigitalIdentity/tsl:DigitalId/tsl:X509Certificate", espacios))
                {
                    X509Certificate emisor = new X509CertificateParser().ReadCertificate(Convert.FromBase64String(nodo.InnerText));
                    if (emisor.SubjectDN.Equivalent(certificadoFirmante.IssuerDN) && certificadoFirmante.IsSignatureValid(emisor.GetPublicKey()))
                    {
                        return EstadoCertificadoVerificador.V;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return EstadoCertificadoVerificador.NV;
        }
    }
}
