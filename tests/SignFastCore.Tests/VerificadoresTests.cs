/*
 * Tests each SignFastCore certificate verifier against the fixture certificates. Each test pairs
 * one certificate that must pass with others that each break exactly the property under test.
 * Indecopi2017 then checks which message the combined verifier returns as its options are
 * switched. Every check loads a fresh certificate from the fixture's .pfx files using
 * Entorno.Clave.
 */
using SignFastCore;
using Xunit;

[Collection("entorno")]
public class VerificadoresTests
{
    private readonly Entorno entorno;

    public VerificadoresTests(Entorno entorno)
    {
        this.entorno = entorno;
    }

    private SFCCertificado cargar(string nombre)
    {
        return SignFastCoreCertificadoUtil.obtenerCertificadoDeFichero(entorno.ruta(nombre + ".pfx"), Entorno.Clave);
    }

    /// <summary>
    /// The first verifier must return V and every other one NV.
    /// </summary>
    private static void estados(CertificadoVerificador valido, params CertificadoVerificador[] noValidos)
    {
        Assert.Equal(EstadoCertificadoVerificador.V, valido.validar());
        Assert.All(noValidos, verificador => Assert.Equal(EstadoCertificadoVerificador.NV, verificador.validar()));
    }

    [Fact]
    public void Expiracion()
    {
        estados(new DefaultExpiracionVerificador(cargar("valido")), new DefaultExpiracionVerificador(cargar("expirado")));
    }

    [Fact]
    public void UsoNoRepudio()
    {
        estados(new DefaultUsoNoRepudioVerificador(cargar("valido")), new DefaultUsoNoRepudioVerificador(cargar("sinNoRepudio")));
    }

    [Fact]
    public void Crl()
    {
        // A revoked serial, a CRL past its nextUpdate and a CRL URL with no file behind it must
        // each give NV.
        estados(new DefaultCrlVerificador(cargar("valido")), new DefaultCrlVerificador(cargar("revocado")), new DefaultCrlVerificador(cargar("crlExpirado")), new DefaultCrlVerificador(cargar("crlAusente")));
    }

    [Fact]
    public void Tsl()
    {
        // The false TSL lists a CA of the same name with another key, and no-existe.xml is never
        // written; both must give NV.
        estados(new DefaultTslVerificador(cargar("valido")), new DefaultTslVerificador(cargar("valido"), entorno.ruta("tsl-falsa.xml")), new DefaultTslVerificador(cargar("valido"), entorno.ruta("no-existe.xml")));
    }

    [Fact]
    public void DireccionCrl()
    {
        SFCCertificado certificado = cargar("crlAusente");
        Assert.Equal("Usuario crlAusente", certificado.alias);
        Assert.Equal("http://127.0.0.1:18431/ausente.crl", SignFastCoreCertificadoUtil.obtenerUrlCrlCertificado(certificado.x509Certificate));
        // ausente.crl is never written, so its URL must be unavailable, while the valid
        // certificate's ca.crl is served.
        Assert.False(SignFastCoreCertificadoUtil.urlEstaDisponible("http://127.0.0.1:18431/ausente.crl"));
        Assert.True(SignFastCoreCertificadoUtil.urlEstaDisponible(SignFastCoreCertificadoUtil.obtenerUrlCrlCertificado(cargar("valido").x509Certificate)));
    }

    private string indecopi(string nombre, bool? validarTsl = null, bool? validarCrl = null, bool? validarNoRepudio = null, string tslDesdeArchivo = null)
    {
        Indecopi2017CertificadoVerificador verificador = new Indecopi2017CertificadoVerificador(cargar(nombre));
        // A null argument keeps the verifier's own default for that option.
        verificador.validarTsl = validarTsl ?? verificador.validarTsl;
        verificador.validarCrl = validarCrl ?? verificador.validarCrl;
        verificador.validarNoRepudio = validarNoRepudio ?? verificador.validarNoRepudio;
        // The file-based TSL check is on only when a file is named. rutaArchivoTsl is set in every
        // case, to the false TSL when none is named.
        verificador.validarTslDesdeArchivo = tslDesdeArchivo != null;
        verificador.rutaArchivoTsl = entorno.ruta(tslDesdeArchivo ?? "tsl-falsa.xml");
        // Asserts that esValidoParaFirmar agrees with whether the message is the valid text,
        // whatever the case.
        Assert.Equal(verificador.esValidoParaFirmar(), verificador.obtenerMensajeRespuestaVerificacion() == "El certificado seleccionado es válido para firmar.");
        return verificador.respuestaVerificacion;
    }

    [Fact]
    public void Indecopi2017()
    {
        const string Valido = "El certificado seleccionado es válido para firmar.";
        Assert.Equal(Valido, indecopi("valido", true, null, true));
        Assert.Equal("El certificado seleccionado no está vigente.", indecopi("expirado", false, false, false));
        // The same certificate is expected to pass with defaults and to fail only once
        // validarNoRepudio is set true.
        Assert.Equal(Valido, indecopi("sinNoRepudio"));
        Assert.Equal("El certificado seleccionado no tiene el uso de no repudio.", indecopi("sinNoRepudio", validarNoRepudio: true));
        Assert.Equal("El certificado seleccionado está revocado o no se pudo comprobar su CRL.", indecopi("revocado"));
        // Turning the CRL check off makes the revoked certificate acceptable.
        Assert.Equal(Valido, indecopi("revocado", validarCrl: false));
        Assert.Equal("El certificado seleccionado no fue emitido por una entidad de la TSL de INDECOPI.", indecopi("valido", true, tslDesdeArchivo: "tsl-falsa.xml"));
        Assert.Equal(Valido, indecopi("valido", true, tslDesdeArchivo: "tsl-pe.xml"));
    }
}
