/*
 * Exercises Form1 through its click handlers with fixture certificates and files placed at the
 * fixed paths the handlers use. It then checks the text fields, the files written and the messages
 * shown. It shares the Entorno fixture and makes a folder under it the process working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using appSignFastClientCSharp;
using Xunit;

[Collection("entorno")]
public class Form1Tests
{
    private readonly Entorno entorno;
    private List<string> mensajes;

    /// <summary>
    /// Under Mono without MONO_IOMAP each of Form1's paths is a file name in the working directory:
    /// the tests make those files in a temporary one.
    /// </summary>
    public Form1Tests(Entorno entorno)
    {
        this.entorno = entorno;
        Directory.CreateDirectory(entorno.ruta("trabajo"));
        Environment.CurrentDirectory = entorno.ruta("trabajo");
        // xUnit builds this class anew for each test, so every test starts with the valid
        // certificate in empresa.pfx, even after ValidarIndecopi2017 overwrites it.
        entorno.guardarPfx("valido", "D:\\usuario\\certificados\\empresa.pfx", "<PASSWORD>");
        entorno.guardarPfx("expirado", "D:\\usuario\\certificados\\certificados_reales_prueba\\PERSONA_PRUEBA_(FIR00000000).p12", "<PASSWORD_PRUEBA>");
        File.WriteAllText("D:\\signfast\\hashbin\\sh.bin", "resumen");
        File.Copy(entorno.ruta("tsl-pe.xml"), "C:\\Users\\usuario\\AppData\\Local\\Temp\\tsl-pe.xml", true);
    }

    /// <summary>
    /// Opens Form1, clicks the given handlers (an alias picks that certificate of the list) and
    /// returns the text left after each; the messages shown go to mensajes.
    /// </summary>
    private string[] pulsar(params string[] manejadores)
    {
        // Filled inside the Ui.enHilo callback and read only after that call returns.
        string[] textos = null;
        Ui.enHilo(() =>
        {
            using (Form1 formulario = new Form1())
            using (Ui.Dialogos dialogos = new Ui.Dialogos())
            {
                mensajes = dialogos.mensajes;
                formulario.Show();
                textos = manejadores.Select(manejador =>
                {
                    // Steps whose name starts with "Usuario" are certificate aliases handed to
                    // Ui.elegir; every other step goes to Ui.pulsar.
                    if (manejador.StartsWith("Usuario"))
                    {
                        Ui.elegir(formulario, manejador);
                    }
                    else
                    {
                        Ui.pulsar(formulario, manejador);
                    }
                    // After btnFirmar_Click the signature field is read; after any other step,
                    // txtUrl is read.
                    return Ui.campo<TextBox>(formulario, manejador == "btnFirmar_Click" ? "txtHashFirmado" : "txtUrl").Text;
                }).ToArray();
            }
        });
        return textos;
    }

    [Fact]
    public void Firmar()
    {
        Assert.Equal("firma realizada.", pulsar("btnFirmar_Click").Single());
        // The fixture keys are 1024-bit RSA, so a raw signature is 1024 / 8 = 128 bytes.
        Assert.Equal(128, File.ReadAllBytes("D:\\signfast\\hashbin\\extSignature.bin").Length);
        File.Delete("D:\\signfast\\hashbin\\extSignature.bin");
        // A directory at the signature path makes the write fail, which must produce the failure
        // text. It is removed afterwards.
        Directory.CreateDirectory("D:\\signfast\\hashbin\\extSignature.bin");
        Assert.Equal("no se pudo guardar la firma.", pulsar("btnFirmar_Click").Single());
        Directory.Delete("D:\\signfast\\hashbin\\extSignature.bin");
    }

    [Fact]
    public void GenerarEncodedCertificado()
    {
        pulsar("btnGenerarEncodedCertificado_Click");
        Assert.Equal(new X509Certificate2("D:\\usuario\\certificados\\empresa.pfx", "<PASSWORD>").RawData, File.ReadAllBytes("D:\\signfast\\hashbin\\encodedCertificado.bin"));
    }

    [Fact]
    public void ValidarCertificadoDeArchivo()
    {
        Assert.Equal(new[] { "V", "V", "NV", "V", "C=PE, CN=Usuario valido" }, pulsar("btnValidacionCrl_Click", "btnValidarTsl_Click", "btnValidacionCertificado_Click", "btnValidarNoRepudio_Click", "btnDatosCertificado_Click"));
    }

    [Fact]
    public void ValidarIndecopi2017()
    {
        Assert.Equal("Certificado valido para firmar", pulsar("btnIndecopi2017_Click").Single());
        // Rewriting empresa.pfx with the revoked certificate turns the same click into the CRL
        // failure message.
        entorno.guardarPfx("revocado", "D:\\usuario\\certificados\\empresa.pfx", "<PASSWORD>");
        Assert.Equal("El certificado seleccionado está revocado o no se pudo comprobar su CRL.", pulsar("btnIndecopi2017_Click").Single());
    }

    [Fact]
    public void CertificadosDelAlmacen()
    {
        string[] textos = pulsar("btnValidarCRLStoreCertification_Click", "btnFirmarWindowStore_Click", "Usuario valido", "btnValidarCRLStoreCertification_Click", "btnValidarTSLCertificadosStore_Click", "btnValidarIndecopi2017WindowStore_Click", "btnFirmarWindowStore_Click");
        // Skip(4).Take(2) picks the fifth and sixth steps: the TSL check and the Indecopi2017
        // check on the chosen store certificate.
        Assert.Equal(new[] { "V", "El certificado seleccionado es válido para firmar." }, textos.Skip(4).Take(2));
        // Both steps before a certificate is chosen show the selection message. After "Usuario
        // valido" is chosen, the CRL step shows its URL and signing shows its success message.
        Assert.Equal(new[] { "Debe seleccionar un certificado para firmar.", "Debe seleccionar un certificado para firmar.", "http://127.0.0.1:18431/ca.crl", "firma realizada" }, mensajes);
    }
}
