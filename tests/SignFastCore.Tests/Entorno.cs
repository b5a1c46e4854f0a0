/*
 * Builds a throwaway PKI once for every test class in the "entorno" collection. It has a
 * self-signed CA and six user certificates that each differ in one property: dates, key usage,
 * revocation, or an expired or missing CRL. It also makes two CRLs and two TSLs. It writes each
 * user as a .pfx protected by Clave and imports three of them with certmgr. The order in the
 * constructor matters: certificates must exist before crl reads the serial of "revocado", and
 * before guardarPfx reads them. The http server starts last, once every file it serves is on disk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

/// <summary>
/// A test CA with its certificates, CRLs and TSLs in a temporary folder that an http server
/// publishes on 127.0.0.1:18431. User certificates and the CA go into a Mono store inside that
/// folder (XDG_CONFIG_HOME), not the machine user's.
/// </summary>
public class Entorno : IDisposable
{
    /// <summary>
    /// Password of every .pfx the constructor writes, and the one passed to certmgr.
    /// </summary>
    public const string Clave = "clave";
    /// <summary>
    /// The "N" format gives 32 hex digits without hyphens, so each fixture instance gets its own
    /// folder.
    /// </summary>
    public readonly string carpeta = Path.Combine(Path.GetTempPath(), "sfc-pruebas-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Keyed by the same names as claves. guardarPfx needs both entries, so it only works for names
    /// given to crear; the CA is not among them.
    /// </summary>
    private readonly Dictionary<string, X509CertificateEntry> certificados = new Dictionary<string, X509CertificateEntry>();
    private readonly Dictionary<string, AsymmetricKeyParameter> claves = new Dictionary<string, AsymmetricKeyParameter>();
    private readonly SecureRandom azar = new SecureRandom();
    /// <summary>
    /// Only the servers started by iniciar; ejecutar waits for its own processes instead.
    /// </summary>
    private readonly List<Process> procesos = new List<Process>();

    public Entorno()
    {
        Directory.CreateDirectory(carpeta);
        // Set before any certmgr run, so the child processes inherit it and certmgr's current-user
        // store lands under carpeta.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(carpeta, "config"));
        // Midnight UTC, so every validity date below is a whole number of days or years from
        // today.
        DateTime hoy = DateTime.UtcNow.Date;

        AsymmetricCipherKeyPair ca = nuevaClave();
        // Passing a null crl selects the CA profile in emitir, so usos (0 here) is ignored.
        X509Certificate certificadoCa = emitir("CN=CA Prueba, C=PE", ca.Public, "CN=CA Prueba, C=PE", ca.Private, hoy.AddYears(-1), hoy.AddYears(10), 0, null);
        File.WriteAllBytes(Path.Combine(carpeta, "ca.crt"), certificadoCa.GetEncoded());

        // Each user certificate points its CRL distribution point at the named file on the local
        // http server.
        crear("valido", ca, hoy.AddYears(-1), hoy.AddYears(2), KeyUsage.DigitalSignature | KeyUsage.NonRepudiation, "ca.crl");
        crear("expirado", ca, hoy.AddYears(-3), hoy.AddYears(-1), KeyUsage.DigitalSignature | KeyUsage.NonRepudiation, "ca.crl");
        crear("sinNoRepudio", ca, hoy.AddYears(-1), hoy.AddYears(2), KeyUsage.DigitalSignature, "ca.crl");
        crear("revocado", ca, hoy.AddYears(-1), hoy.AddYears(2), KeyUsage.DigitalSignature | KeyUsage.NonRepudiation, "ca.crl");
        // expirado.crl has a nextUpdate of yesterday.
        crear("crlExpirado", ca, hoy.AddYears(-1), hoy.AddYears(2), KeyUsage.DigitalSignature | KeyUsage.NonRepudiation, "expirado.crl");
        // ausente.crl is never written, so its URL can't be fetched.
        crear("crlAusente", ca, hoy.AddYears(-1), hoy.AddYears(2), KeyUsage.DigitalSignature | KeyUsage.NonRepudiation, "ausente.crl");

        // Valid from yesterday to 30 days ahead, it revokes only the serial of "revocado". For
        // that reason it must come after the crear calls.
        crl("ca.crl", ca.Private, hoy.AddDays(-1), hoy.AddDays(30), certificados["revocado"].Certificate.SerialNumber);
        crl("expirado.crl", ca.Private, hoy.AddDays(-10), hoy.AddDays(-1), null);

        // The false TSL lists a CA with the same name and another key.
        AsymmetricCipherKeyPair falsa = nuevaClave();
        tsl("tsl-pe.xml", certificadoCa);
        tsl("tsl-falsa.xml", emitir("CN=CA Prueba, C=PE", falsa.Public, "CN=CA Prueba, C=PE", falsa.Private, hoy.AddYears(-1), hoy.AddYears(10), 0, null));

        // All six user names; the CA is not in certificados.
        foreach (string nombre in certificados.Keys)
        {
            guardarPfx(nombre, ruta(nombre + ".pfx"), Clave);
        }
        // Only these three go into the personal store, so the other certificates exist only as
        // files.
        foreach (string nombre in new[] { "valido", "revocado", "sinNoRepudio" })
        {
            ejecutar("certmgr", "-add -c -p " + Clave + " My " + ruta(nombre + ".pfx"));
        }
        // The CA certificate goes into the Trust store of the same store under carpeta.
        ejecutar("certmgr", "-add -c Trust " + Path.Combine(carpeta, "ca.crt"));

        // The port must match the URLs that emitir puts in the certificates, and --directory
        // serves carpeta as the web root.
        iniciar("python3", "-m http.server 18431 --bind 127.0.0.1 --directory " + carpeta, 18431);
    }

    /// <summary>
    /// Starts a server and waits until its port answers; Dispose stops it.
    /// </summary>
    public void iniciar(string programa, string argumentos, int puerto)
    {
        procesos.Add(Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false }));
        // 300 tries with 100 ms pauses allow about 30 s before the TimeoutException. The process
        // is already in procesos, so Dispose still kills it.
        for (int intento = 0; intento < 300; intento++)
        {
            try
            {
                // A successful connect means the port is listening; the connection is closed
                // straight away.
                new TcpClient("127.0.0.1", puerto).Close();
                return;
            }
            catch (SocketException)
            {
                Thread.Sleep(100);
            }
        }
        throw new TimeoutException(programa + " " + argumentos);
    }

    /// <summary>
    /// The exe built by the project in that folder, for the same configuration as the tests.
    /// </summary>
    public static string programa(string carpetaProyecto, string nombre)
    {
        // For example, a base directory of tests/appSignFastClientCSharp.Tests/bin/Debug/ with
        // carpetaProyecto "src" becomes src/bin/Debug/, which keeps the same configuration folder.
        // If the segment is absent, the base directory is used unchanged.
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "appSignFastClientCSharp.Tests"), carpetaProyecto), nombre + ".exe");
    }

    public string ruta(string archivo)
    {
        return Path.Combine(carpeta, archivo);
    }

    public void guardarPfx(string nombre, string rutaPfx, string clave)
    {
        // The key entry's alias is nombre, and its chain holds the user certificate alone, without
        // the CA.
        Pkcs12Store almacen = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build();
        almacen.SetKeyEntry(nombre, new AsymmetricKeyEntry(claves[nombre]), new[] { certificados[nombre] });
        // GetFullPath comes first so that a bare file name still yields a directory;
        // CreateDirectory of the empty string GetDirectoryName returns for it would throw.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(rutaPfx)));
        using (FileStream archivo = File.Create(rutaPfx))
        {
            almacen.Save(archivo, clave.ToCharArray(), azar);
        }
    }

    public static void ejecutar(string programa, string argumentos)
    {
        using (Process proceso = Process.Start(new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            // The output is drained before WaitForExit so a full redirected pipe can't stall the
            // child. The exit-code assertion then turns a failing certmgr into a failing fixture.
            proceso.StandardOutput.ReadToEnd();
            proceso.WaitForExit();
            Assert.Equal(0, proceso.ExitCode);
        }
    }

    /// <summary>
    /// Mono's store loses a private key whose CRT values are shorter than half the modulus, so keys
    /// are drawn until all of them are at full length.
    /// </summary>
    private AsymmetricCipherKeyPair nuevaClave()
    {
        RsaKeyPairGenerator generador = new RsaKeyPairGenerator();
        generador.Init(new KeyGenerationParameters(azar, 1024));
        while (true)
        {
            AsymmetricCipherKeyPair par = generador.GenerateKeyPair();
            RsaPrivateCrtKeyParameters clave = (RsaPrivateCrtKeyParameters)par.Private;
            // The checks are really on byte length. A 1024-bit key gives 512-bit CRT values, and
            // anything above 504 bits still fills 64 bytes, while 504 bits needs only 63.
            // Likewise, more than 1016 bits keeps the private exponent at 128 bytes.
            if (clave.Exponent.BitLength > 1016 && new[] { clave.DP, clave.DQ, clave.QInv }.All(valor => valor.BitLength > 504))
            {
                return par;
            }
        }
    }

    private X509Certificate emitir(string sujeto, AsymmetricKeyParameter clavePublica, string emisor, AsymmetricKeyParameter claveEmisor, DateTime desde, DateTime hasta, int usos, string crl)
    {
        X509V3CertificateGenerator generador = new X509V3CertificateGenerator();
        // A random non-negative serial of up to 64 bits.
        generador.SetSerialNumber(new BigInteger(64, azar));
        generador.SetSubjectDN(new X509Name(sujeto));
        generador.SetIssuerDN(new X509Name(emisor));
        generador.SetNotBefore(desde);
        generador.SetNotAfter(hasta);
        generador.SetPublicKey(clavePublica);
        // A null crl marks a CA: cA is true and the key usage becomes KeyCertSign and CrlSign.
        // Otherwise it is an end-entity certificate with the usages given in usos.
        generador.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(crl == null));
        generador.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(crl == null ? KeyUsage.KeyCertSign | KeyUsage.CrlSign : usos));
        if (crl != null)
        {
            GeneralName url = new GeneralName(GeneralName.UniformResourceIdentifier, "http://127.0.0.1:18431/" + crl);
            // The extension is non-critical and holds a single URI.
            generador.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { new DistributionPoint(new DistributionPointName(new GeneralNames(url)), null, null) }));
        }
        return generador.Generate(new Asn1SignatureFactory("SHA256WithRSA", claveEmisor, azar));
    }

    private void crear(string nombre, AsymmetricCipherKeyPair ca, DateTime desde, DateTime hasta, int usos, string crl)
    {
        AsymmetricCipherKeyPair par = nuevaClave();
        // The subject gives the alias "Usuario <nombre>", which VerificadoresTests checks for
        // crlAusente.
        certificados[nombre] = new X509CertificateEntry(emitir("CN=Usuario " + nombre + ", C=PE", par.Public, "CN=CA Prueba, C=PE", ca.Private, desde, hasta, usos, crl));
        claves[nombre] = par.Private;
    }

    private void crl(string archivo, AsymmetricKeyParameter claveCa, DateTime desde, DateTime hasta, BigInteger revocado)
    {
        X509V2CrlGenerator generador = new X509V2CrlGenerator();
        generador.SetIssuerDN(new X509Name("CN=CA Prueba, C=PE"));
        generador.SetThisUpdate(desde);
        generador.SetNextUpdate(hasta);
        if (revocado != null)
        {
            // The revocation date is the CRL's thisUpdate.
            generador.AddCrlEntry(revocado, desde, CrlReason.KeyCompromise);
        }
        File.WriteAllBytes(ruta(archivo), generador.Generate(new Asn1SignatureFactory("SHA256WithRSA", claveCa, azar)).GetEncoded());
    }

    private void tsl(string archivo, X509Certificate certificado)
    {
        // A minimal list holding only the element path down to one X509Certificate, which contains
        // the base64 DER of the certificate given.
        File.WriteAllText(ruta(archivo), "<TrustServiceStatusList xmlns=\"http://uri.etsi.org/02231/v2#\"><TrustServiceProviderList><TrustServiceProvider><TSPServices><TSPService><ServiceInformation><ServiceDigitalIdentity><DigitalId><X509Certificate>"
            + Convert.ToBase64String(certificado.GetEncoded()) + "</X509Certificate></DigitalId></ServiceDigitalIdentity></ServiceInformation></TSPService></TSPServices></TrustServiceProvider></TrustServiceProviderList></TrustServiceStatusList>");
    }

    public void Dispose()
    {
        // Deleting carpeta also removes the Mono store under config that certmgr wrote.
        procesos.ForEach(proceso => proceso.Kill());
        Directory.Delete(carpeta, true);
    }
}

/// <summary>
/// xUnit creates a single Entorno for every class marked [Collection("entorno")] and does not run
/// those classes in parallel. This matters because Form1Tests changes the process working
/// directory.
/// </summary>
[CollectionDefinition("entorno")]
public class ColeccionEntorno : ICollectionFixture<Entorno>
{
}
