using System;
using System.Security.Cryptography.X509Certificates;

namespace SignFastCore
{
    /// <summary>
    /// A user certificate with the alias that the lists show.
    /// </summary>
    public class SFCCertificado
    {
        public X509Certificate2 x509Certificate { get; set; }
        public String alias { get; set; }
    }
}
