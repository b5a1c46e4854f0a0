/*
 * Holds stateless certificate helpers, so the methods can be called in any order. One loads a
 * PKCS#12 file into an SFCCertificado, one extracts the CRL address that DefaultCrlVerificador
 * downloads, and one checks whether an address responds.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace SignFastCore
{
    public static class SignFastCoreCertificadoUtil
    {
        /// <summary>
        /// Loads a PKCS#12 file. The alias is the FriendlyName or, when it is empty, the subject's
        /// simple name.
        /// </summary>
        public static SFCCertificado obtenerCertificadoDeFichero(String ruta, String clave)
        {
            // Exportable lets the private key be exported after loading. A wrong password or an
            // unreadable file throws here and out of the method.
            X509Certificate2 certificado = new X509Certificate2(ruta, clave, X509KeyStorageFlags.Exportable);
            SFCCertificado sfcCertificado = new SFCCertificado();
            sfcCertificado.x509Certificate = certificado;
            sfcCertificado.alias = String.IsNullOrEmpty(certificado.FriendlyName) ? certificado.GetNameInfo(X509NameType.SimpleName, false) : certificado.FriendlyName;
            return sfcCertificado;
        }

        /// <summary>
        /// The first http address of the CRL distribution points extension, or null when there is
        /// none.
        /// </summary>
        public static String obtenerUrlCrlCertificado(X509Certificate2 certificado)
        {
            System.Security.Cryptography.X509Certificates.X509Extension extension = certificado.Extensions["2.5.29.31"];
            if (extension == null)
            {
                return null;
            }
            // The raw DER is parsed with BouncyCastle and the points are scanned in order, so the
            // first http address wins and any earlier ldap entry is passed over.
            foreach (DistributionPoint punto in CrlDistPoint.GetInstance(Asn1Object.FromByteArray(extension.RawData)).GetDistributionPoints())
            {
                // Points named relative to the issuer carry no URI and are skipped.
                if (punto.DistributionPointName == null || punto.DistributionPointName.Type != DistributionPointName.FullName)
                {
                    continue;
                }
                foreach (GeneralName nombre in GeneralNames.GetInstance(punto.DistributionPointName.Name).GetNames())
                {
                    if (nombre.TagNo == GeneralName.UniformResourceIdentifier)
                    {
                        String url = DerIA5String.GetInstance(nombre.Name).GetString();
                        // The prefix test ignores case, so both http and https addresses pass.
                        if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                        {
                            return url;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when the address answers 200.
        /// </summary>
        public static bool urlEstaDisponible(String url)
        {
            try
            {
                HttpWebRequest solicitud = (HttpWebRequest)WebRequest.Create(url);
                // A HEAD request fetches only headers, so no body is downloaded.
                solicitud.Method = "HEAD";
                using (HttpWebResponse respuesta = (HttpWebResponse)solicitud.GetResponse())
                {
                    return respuesta.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                // GetResponse throws on error statuses and on network failures, so every such case
                // ends here as false.
                return false;
            }
        }
    }
}
