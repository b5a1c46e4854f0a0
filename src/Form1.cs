/*
 * A Windows Forms form that tries out SignFastCore certificate checks and RSA signing in two ways.
 * The upper buttons load fixed PFX/P12 files from disk through SignFastCoreCertificadoUtil, pass
 * the resulting SFCCertificado to a verifier object and write the verifier's text into txtUrl,
 * while Sign signs a file's bytes and writes the signature to another file. The lower buttons work
 * on the certificate picked in lstViewCertificados, which Form1_Load fills from the user's Windows
 * store before any click. A list click stores the picked entry in certificadoLocalSeleccionado,
 * and each lower button checks it with existeCertificadoSeleccionado before doing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SignFastCore;

using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Xml.Serialization;

using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Asn1.Cms;
using CMSAttributes = Org.BouncyCastle.Asn1.Cms.AttributeTable;
using Org.BouncyCastle.Crypto;

namespace appSignFastClientCSharp
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds the SFCCertificado taken from the Tag of the last clicked list item. It stays null
        /// until the first click, which is the state existeCertificadoSeleccionado tests for.
        /// </summary>
        private SFCCertificado certificadoLocalSeleccionado = null;
        private bool certificadoSeleccionadoValido = false;
        private string mensajeValidacionCertificadoSeleccionado = "El certificado seleccionado no es válido.";


        public Form1()
        {
            InitializeComponent();

        }

        /// <summary>
        /// txtHashFirmado gets one of Sign's three outcomes: the success text, the save-failure
        /// text, or an exception message.
        /// </summary>
        private void btnFirmar_Click(object sender, EventArgs e)
        {
            txtHashFirmado.Text = Sign();
        }

        /// <summary>
        /// Loads the PFX and reopens its RSA key container by name through a new provider. It then
        /// signs the bytes of sh.bin with SHA-256 and writes the signature to extSignature.bin.
        /// Every failure comes back as a message string instead of an exception.
        /// </summary>
        private string Sign()
        {

            try
            {
                X509Certificate2 cert = new X509Certificate2("D:\\usuario\\certificados\\empresa.pfx", "<PASSWORD>");


                // The as-cast gives null for a key that is not an RSACryptoServiceProvider. The
                // next line then throws, and the catch below turns that into the returned message.
                RSACryptoServiceProvider rsa2 = cert.PrivateKey as RSACryptoServiceProvider;

                CspParameters cp = new CspParameters();
                cp.KeyContainerName = rsa2.CspKeyContainerInfo.KeyContainerName;
                // CspParameters.KeyNumber takes 1 for an exchange key and 2 for a signature key,
                // so the enum is mapped to those numbers.
                cp.KeyNumber = (rsa2.CspKeyContainerInfo.KeyNumber == KeyNumber.Exchange) ? 1 : 2;

                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(cp);
                rsa.PersistKeyInCsp = false;

                byte[] shbin = File.ReadAllBytes("D:\\signfast\\hashbin\\sh.bin");

                // SignData hashes the whole file with SHA-256 and signs that digest. The signature
                // is as long as the key modulus, for example 256 bytes for a 2048-bit key.
                byte[] signature = rsa.SignData(shbin, new SHA256Managed());

                // ByteArrayToFile reports a write failure as false.
                if (!ByteArrayToFile("D:\\signfast\\hashbin\\extSignature.bin", signature))
                {
                    return "no se pudo guardar la firma.";
                }

                return "firma realizada.";

            }
            catch (Exception ex)
            {
                return ex.Message;
            }

        }

        /// <summary>
        /// FileMode.Create replaces any file already at fileName. True is returned from inside the
        /// using block, so the stream is closed before the caller sees it. Any exception is written
        /// to the console and reported as false.
        /// </summary>
        public bool ByteArrayToFile(string fileName, byte[] byteArray)
        {
            try
            {
                using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    fs.Write(byteArray, 0, byteArray.Length);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception caught in process: {0}", ex);
                return false;
            }
        }


        /// <summary>
        /// Parses two hex digits at each even index, so "0aFF" becomes {0x0A, 0xFF}. With an odd
        /// length the last Substring runs past the end and throws.
        /// </summary>
        private static byte[] StringToByteArray(string hex)
        {
            return Enumerable.Range(0, hex.Length)
                             .Where(x => x % 2 == 0)
                             .Select(x => Convert.ToByte(hex.Substring(x, 2), 16))
                             .ToArray();
        }

        /// <summary>
        /// Same result as StringToByteArray, but with a plain loop into an array of Length/2 bytes.
        /// For "1f2" the array has one byte, and Substring(2, 2) throws.
        /// </summary>
        private static byte[] ToByteArray(String HexString)
        {
            int NumberChars = HexString.Length;

            byte[] bytes = new byte[NumberChars / 2];

            for (int i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(HexString.Substring(i, 2), 16);
            }

            return bytes;

        }

        /// <summary>
        /// Writes the DER bytes (RawData) of the PFX's certificate to encodedCertificado.bin. The
        /// certificate's key is not included.
        /// </summary>
        private void btnGenerarEncodedCertificado_Click(object sender, EventArgs e)
        {
            X509Certificate2 cert = new X509Certificate2("D:\\usuario\\certificados\\empresa.pfx", "<PASSWORD>");


            byte[] certRawData = cert.RawData;


            ByteArrayToFile("D:\\signfast\\hashbin\\encodedCertificado.bin", certRawData);
        }

        /// <summary>
        /// Runs DefaultCrlVerificador on the certificate from the signer PFX and shows the text of
        /// validar()'s result in txtUrl.
        /// </summary>
        private void btnValidacionCrl_Click(object sender, EventArgs e)
        {
            string certificadoFirmante = "D:\\usuario\\certificados\\empresa.pfx";
            string clave = "<PASSWORD>";

            string certificadoVerificacion = "D:\\usuario\\certificados\\certificados_reales_prueba\\CERTIFICADO_CRL_EXPIRADO.p12";
            string clave2 = "<PASSWORD_PRUEBA>";

            var certificado = SignFastCoreCertificadoUtil.obtenerCertificadoDeFichero(certificadoFirmante,clave);
            CertificadoVerificador verificador = new DefaultCrlVerificador(certificado);
            txtUrl.Text = verificador.validar().ToString();

        }

        /// <summary>
        /// Same flow as the CRL button, but the signer PFX goes to DefaultTslVerificador.
        /// </summary>
        private void btnValidarTsl_Click(object sender, EventArgs e)
        {
            string certificadoFirmante = "D:\\usuario\\certificados\\empresa.pfx";
            string clave = "<PASSWORD>";

            string certificadoVerificacion = "D:\\usuario\\certificados\\certificados_reales_prueba\\CERTIFICADO_CRL_EXPIRADO.p12";
            string clave2 = "<PASSWORD_PRUEBA>";
            var certificado = SignFastCoreCertificadoUtil.obtenerCertificadoDeFichero(certificadoFirmante, clave);
            CertificadoVerificador verificador = new DefaultTslVerificador(certificado);
            txtUrl.Text = verificador.validar().ToString();
        }

        /// <summary>
        /// Unlike the other file-based checks, this one loads the test P12 (certificadoVerificacion
        /// with clave2) and passes it to DefaultExpiracionVerificador.
        /// </summary>
        private void btnValidacionCertificado_Click(object sender, EventArgs e)
        {
            string certificadoFirmante = "D:\\usuario\\certificados\\empresa.pfx";
            string clave = "<PASSWORD>";

            string certificadoVerificacion = "D:\\usuario\\certificados\\certificados_reales_prueba\\PERSONA_PRUEBA_(FIR00000000).p12";
            string clave2 = "<PASSWORD_PRUEBA>";
            var certificado = SignFastCoreCertificadoUtil.obtenerCertificadoDeFichero(certificadoVerificacion, clave2);

            CertificadoVerificador verificador = new DefaultExpiracionVerificador(certificado);
            txtUrl.Text = verificador.validar().ToString();

        }

        /// <summary>
        /// Passes the signer PFX to DefaultUsoNoRepudioVerificador and shows its result text.
        /// </summary>
        private void btnValidarNoRepudio_Click(object sender, EventArgs e)
        {
            string certificadoFirmante = "D:\\usuario\\certificados\\empresa.pfx";
            string clave = "<PASSWORD>";

            string certificadoVerificacion = "D:\\usuario\\certificados\\certificados_reales_prueba\\PERSONA_PRUEBA_(FIR00000000).p12";
            string clave2 = "<PASSWORD_PRUEBA>";
            var certificado = SignFastCoreCertificadoUtil.obtenerCertificadoDeFichero(certificadoFirmante, clave);

            CertificadoVerificador verificador = new DefaultUsoNoRepudioVerificador(certificado);
            txtUrl.Text = verificador.validar().ToString();

        }

        /// <summary>
        /// Shows the subject distinguished name of the signer PFX's certificate, read through the
        /// x509Certificate property of SFCCertificado.
        /// </summary>
        private void btnDatosCertificado_Click(object sender, EventArgs e)
        {
            string certificadoFirmante = "D:\\usuario\\certificados\\empresa.pfx";
            string clave = "<PASSWORD>";

            var certificado = SignFastCoreCertificadoUtil.obtenerCertificadoDeFichero(certificadoFirmante, clave);
            txtUrl.Text = certificado.x509Certificate.Subject;
        }

        /// <summary>
        /// Uses the verifier with its default settings. The window-store button further down sets
        /// its TSL-file and no-repudio options before checking.
        /// </summary>
        private void btnIndecopi2017_Click(object sender, EventArgs e)
        {
            string certificadoFirmante = "D:\\usuario\\certificados\\empresa.pfx";
            string clave = "<PASSWORD>";
            string certificadoVerificacion = "D:\\usuario\\certificados\\certificados_reales_prueba\\PERSONA_PRUEBA_(FIR00000000).p12";
            string clave2 = "<PASSWORD_PRUEBA>";
            var certificado = SignFastCoreCertificadoUtil.obtenerCertificadoDeFichero(certificadoFirmante, clave);

            Indecopi2017CertificadoVerificador verificador = new Indecopi2017CertificadoVerificador(certificado);

            // On failure the verifier's respuestaVerificacion text is shown instead of the fixed
            // success text.
            if (verificador.esValidoParaFirmar())
            {
                txtUrl.Text = "Certificado valido para firmar";
            
            }else
            {
                txtUrl.Text = verificador.respuestaVerificacion;
            }

        }

        /// <summary>
        /// Filling the list here means it already holds the store's certificates by the time the
        /// user can click an item.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            cargarCertificados();

        }

        /// <summary>
        /// Rebuilds the list as one column of aliases, with each SFCCertificado kept in its item's
        /// Tag for lstViewCertificados_Click. Each UI change goes through Invoke, which runs the
        /// delegate on the control's thread and waits for it to finish.
        /// </summary>
        private void cargarCertificados() {
            // ListView.Clear removes columns as well as items, so the single column must be added
            // again after it. The AutoResize at the end depends on that column being there.
            lstViewCertificados.Invoke((Action)(() => lstViewCertificados.Clear()));

            ColumnHeader columnaCertificado = new ColumnHeader();
            lstViewCertificados.Invoke((Action)(() => lstViewCertificados.Columns.Add(columnaCertificado)));

            ListViewItem listviewItem = null;

            List<SFCCertificado> lstCertificados =  listarCertificadosBibliotecaWindows2();
            
            foreach (SFCCertificado sfcCertEntry in lstCertificados)
            {
                listviewItem = new ListViewItem();
                listviewItem.Text = sfcCertEntry.alias;
                listviewItem.Tag = sfcCertEntry;
                listviewItem.ImageIndex = 0;
                // The lambda captures listviewItem itself, not its value. This only works because
                // Invoke waits, so each item is added before the next pass reassigns the variable.
                lstViewCertificados.Invoke((Action)(() => lstViewCertificados.Items.Add(listviewItem)));
            }

            // ColumnContent sets the column width to the widest alias.
            lstViewCertificados.Invoke((Action)(() => lstViewCertificados.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent)));



        }
        private void validarCertificadoSeleccionado() {
            CertificadoVerificador crlVerifier = new DefaultCrlVerificador(certificadoLocalSeleccionado);
                MessageBox.Show(crlVerifier.validar().ToString());
        }

        /// <summary>
        /// X509Store(StoreName.My) opens the current user's personal store. Only certificates that
        /// report a private key are kept, since the signing button needs one.
        /// </summary>
        private List<SFCCertificado> listarCertificadosBibliotecaWindows2()
        {
            List<SFCCertificado> certificadosCapi = new List<SFCCertificado>();
            SFCCertificado capiEntry = null;
            X509Store store = new X509Store(StoreName.My);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Enumerator enumerator = store.Certificates.GetEnumerator();

            while (enumerator.MoveNext())
            {
                X509Certificate2 cert = enumerator.Current;
                if (cert.HasPrivateKey)
                {
                    capiEntry = new SFCCertificado();
                    capiEntry.x509Certificate = cert;
                    capiEntry.alias = obtenerAliasCertificado2(cert);
                    certificadosCapi.Add(capiEntry);
                }
            }
            store.Close();

            return certificadosCapi;
        }
        /// <summary>
        /// Returns FriendlyName when it has text, and otherwise the subject's simple name (the
        /// false argument selects the subject, not the issuer). A certificate without a private key
        /// throws. listarCertificadosBibliotecaWindows2 only passes certificates that have one.
        /// </summary>
        public String obtenerAliasCertificado2(X509Certificate2 certificado)
        {

            if (!certificado.HasPrivateKey)
            {
                throw new ArgumentNullException("El atributo certificado está nulo");
            }

            if (String.IsNullOrEmpty(certificado.FriendlyName))
            {
                return certificado.GetNameInfo(X509NameType.SimpleName,false);
            }
            return certificado.FriendlyName;
        }

        private void lstViewCertificados_Click(object sender, EventArgs e)
        {
            certificadoLocalSeleccionado = (SFCCertificado)lstViewCertificados.SelectedItems[0].Tag;
        }

        /// <summary>
        /// Shows a message and gives false while no certificate of the list has been clicked.
        /// </summary>
        private bool existeCertificadoSeleccionado()
        {
            if (certificadoLocalSeleccionado == null)
            {
                MessageBox.Show("Debe seleccionar un certificado para firmar.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the chain of the selected certificate and checks every element except the last.
        /// For a leaf, an intermediate and a root, Count is 3, so i takes 0 and 1 and the root is
        /// skipped. Each CRL URL is shown once, and shown a second time when urlEstaDisponible
        /// returns false.
        /// </summary>
        private void btnValidarCRLStoreCertification_Click(object sender, EventArgs e)
        {
            if (!existeCertificadoSeleccionado())
            {
                return;
            }

            X509Chain x509Chain = new X509Chain();
            x509Chain.Build(certificadoLocalSeleccionado.x509Certificate);

            int maximoHijos = x509Chain.ChainElements.Count - 1;

            for (int i = 0; i < x509Chain.ChainElements.Count -1; i++)
            {
                string url = SignFastCoreCertificadoUtil.obtenerUrlCrlCertificado(x509Chain.ChainElements[i].Certificate);
                MessageBox.Show(url);

                if (!SignFastCoreCertificadoUtil.urlEstaDisponible(url))
                {
                    MessageBox.Show(url);
                }
                
            }

           
        }

        /// <summary>
        /// Passes the selected store certificate to DefaultTslVerificador and shows the result text
        /// in txtUrl.
        /// </summary>
        private void btnValidarTSLCertificadosStore_Click(object sender, EventArgs e)
        {
            if (!existeCertificadoSeleccionado())
            {
                return;
            }

            CertificadoVerificador tslVerifier = new DefaultTslVerificador(certificadoLocalSeleccionado);

            txtUrl.Text = tslVerifier.validar().ToString();
        }

        /// <summary>
        /// Turns on the TSL check against a local tsl-pe.xml file and the no-repudio check before
        /// running esValidoParaFirmar. Both branches show obtenerMensajeRespuestaVerificacion, so
        /// the message text is what tells success from failure.
        /// </summary>
        private void btnValidarIndecopi2017WindowStore_Click(object sender, EventArgs e)
        {
            if (!existeCertificadoSeleccionado())
            {
                return;
            }

            Indecopi2017CertificadoVerificador indecopiVerifier = new Indecopi2017CertificadoVerificador(certificadoLocalSeleccionado);
            indecopiVerifier.validarTslDesdeArchivo = true;
            indecopiVerifier.rutaArchivoTsl = "C:\\Users\\usuario\\AppData\\Local\\Temp\\tsl-pe.xml";

            indecopiVerifier.validarNoRepudio = true;
            
            if (indecopiVerifier.esValidoParaFirmar())
            {
                txtUrl.Text = indecopiVerifier.obtenerMensajeRespuestaVerificacion();

            }
            else
            {
                txtUrl.Text = indecopiVerifier.obtenerMensajeRespuestaVerificacion();

            }
        }

        private void btnFirmarWindowStore_Click(object sender, EventArgs e)
        {
            if (!existeCertificadoSeleccionado())
            {
                return;
            }

            System.Security.SecureString passForSigCert = new System.Security.SecureString();
            foreach (char c in "<PASSWORD>")
            {
                passForSigCert.AppendChar(c);
            }

            // Null when the certificate's key is not an RSA CSP key.
            RSACryptoServiceProvider rsa = certificadoLocalSeleccionado.x509Certificate.PrivateKey as RSACryptoServiceProvider;
            if (rsa == null)
            {
                MessageBox.Show("Ha ocurrido un error al momento de realizar la firma");
                return;
            }
            // Encoding.Default uses the system's ANSI code page, so the signed bytes depend on the
            // machine's settings.
            byte[] bytes = System.Text.Encoding.Default.GetBytes("Hello World ... !");

            byte[] fd = null;
     
            // Runs the same SHA-256 signature 3000 times and logs each pass to the console. Only
            // the last signature stays in fd.
            for (int i = 0; i < 3000; i++) {
                fd = rsa.SignData(bytes, new SHA256Managed());
                Console.WriteLine("Firma realizada, proceso: " + i);
            }
           

            MessageBox.Show("firma realizada");
        }

        /// <summary>
        /// DotNetUtilities.GetKeyPair converts a .NET asymmetric key into a BouncyCastle key pair,
        /// and only its private half is returned.
        /// </summary>
        public AsymmetricKeyParameter TransformRSAPrivateKey(System.Security.Cryptography.AsymmetricAlgorithm privateKey)
        {


            return Org.BouncyCastle.Security.DotNetUtilities.GetKeyPair(privateKey).Private;
        }


    }

   
}
