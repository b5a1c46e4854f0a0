namespace SignFastCore
{
    /// <summary>
    /// A verifier's outcome: V when the certificate meets the rule, NV when it does not or the rule
    /// could not be checked.
    /// </summary>
    public enum EstadoCertificadoVerificador
    {
        V,
        NV
    }
}
