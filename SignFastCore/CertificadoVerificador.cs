namespace SignFastCore
{
    /// <summary>
    /// A rule checked on a certificate.
    /// </summary>
    public abstract class CertificadoVerificador
    {
        protected SFCCertificado certificado;

        protected CertificadoVerificador(SFCCertificado certificado)
        {
            this.certificado = certificado;
        }

        public abstract EstadoCertificadoVerificador validar();
    }
}
