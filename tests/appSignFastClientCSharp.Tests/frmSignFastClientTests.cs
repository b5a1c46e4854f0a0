using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using appSignFastClientCSharp;
using PdfSharp.Pdf;
using Xunit;

[Collection("entorno")]
public class frmSignFastClientTests
{
    /// <summary>
    /// Request template: {0} is the processing number, {1} the server port and {2} the page code,
    /// which LeerSolicitud shows "U" turning into ULTIMA and "P" into PRIMERA. The
    /// NUMERO_PROCESAMIENTO, ALIAS_CERTIFICADO and APLICATIVO_INVOCADOR words stay literal here and
    /// are filled in later, as Firmar's mail check shows.
    /// </summary>
    public const string Solicitud = "signfast:firmar$1&%C2%BBentrada&%C2%BBsalida&&{0}&http://127.0.0.1:{1}&S&N&&Aprobado&{2}&40&50&SGD&Lote%20NUMERO_PROCESAMIENTO&Firmado%20por%20ALIAS_CERTIFICADO%20en%20APLICATIVO_INVOCADOR&S&S";
    private readonly Entorno entorno;
    private readonly string entrada;
    /// <summary>
    /// Set by each servidor call, so anotado always reads the output folder of the last server
    /// asked for; FirmarRechazado relies on this when it switches ports.
    /// </summary>
    private string salida;

    public frmSignFastClientTests(Entorno entorno)
    {
        this.entorno = entorno;
        entrada = entorno.ruta("entrada");
        // The input folder is shared by every instance in the collection, so only the first
        // instance writes the PDFs and the rest return here.
        if (Directory.Exists(entrada))
        {
            return;
        }
        Directory.CreateDirectory(entrada);
        // a.pdf has one page and b.pdf two.
        for (int paginas = 1; paginas <= 2; paginas++)
        {
            PdfDocument documento = new PdfDocument();
            for (int pagina = 0; pagina < paginas; pagina++)
            {
                documento.AddPage();
            }
            // For one page 'a' + 1 - 1 gives "a.pdf"; for two pages it gives "b.pdf".
            documento.Save(Path.Combine(entrada, (char)('a' + paginas - 1) + ".pdf"));
        }
    }

    /// <summary>
    /// The signing server replacement with that initial state, TSL and input folder, started once
    /// per port (its output folder exists once it answers).
    /// </summary>
    private void servidor(int puerto, string estadoInicial = "PENDIENTE", string tsl = "tsl-pe.xml", string carpetaEntrada = null)
    {
        salida = entorno.ruta("salida" + puerto);
        // The output folder doubles as the sign that a server already runs on this port, so a
        // later call for the same port keeps that server and ignores its own state, TSL and input
        // folder arguments.
        if (!Directory.Exists(salida))
        {
            // A null tsl leaves the last argument empty.
            entorno.iniciar("mono", Entorno.programa(Path.Combine("stubs", "ServidorFirma"), "ServidorFirma") + " " + puerto + " " + estadoInicial + " " + (carpetaEntrada ?? entrada) + " " + salida + " " + (tsl == null ? "" : entorno.ruta(tsl)), puerto);
        }
    }

    private string anotado(int numero, string extension)
    {
        // For example 6 and ".estado" read "6.estado" from the current output folder.
        return File.ReadAllText(Path.Combine(salida, numero + extension));
    }

    /// <summary>
    /// The sign request as Program reads it.
    /// </summary>
    public static ParametrosFirma parametros(int numero, int puerto = 18432, string pagina = "U")
    {
        // Calls the private static parser with the same arguments array a start from the command
        // line gives: the executable name followed by the request.
        return (ParametrosFirma)typeof(frmSignFastClient).Assembly.GetType("appSignFastClientCSharp.Program")
            .GetMethod("obtenerParametrosFirma", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .Invoke(null, new object[] { new[] { "appSignFastClientCSharp.exe", string.Format(Solicitud, numero, puerto, pagina) } });
    }

    [Fact]
    public void AbrirLote()
    {
        servidor(18432);
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(1)))
            {
                formulario.Show();
                // Opening the form records the lot as PENDIENTE on the server.
                Assert.Equal("PENDIENTE", anotado(1, ".estado"));
                // Sorted so that the check does not depend on the order the store lists
                // certificates in.
                Assert.Equal(new[] { "Usuario revocado", "Usuario valido" }, Ui.campo<ListView>(formulario, "lstViewCertificados").Items.Cast<ListViewItem>().Select(item => item.Text).OrderBy(texto => texto));
                DataGridView grilla = Ui.campo<DataGridView>(formulario, "dgvListaDocumentos");
                // Each row flattens to number, file name and page count, the count being a long.
                Assert.Equal(new object[] { 1, "a.pdf", 1L, 2, "b.pdf", 2L }, grilla.Rows.Cast<DataGridViewRow>().SelectMany(fila => fila.Cells.Cast<DataGridViewCell>().Select(celda => celda.Value)));
                frmConfigurarFirmaHolografica firmaHolografica = Ui.campo<frmConfigurarFirmaHolografica>(formulario, "frmFirmaHolografica");
                // "S", "Aprobado", "U", 40 and 50 from the request become the defaults of the
                // handwritten signature settings.
                Assert.Equal(new object[] { true, "Aprobado", "ULTIMA", 40, 50 }, new object[] { firmaHolografica.AdicionarFirmaHolografica, firmaHolografica.Razon, firmaHolografica.Pagina, firmaHolografica.PosicionX, firmaHolografica.PosicionY });
            }
        });
    }

    [Fact]
    public void LoteNoAbrir()
    {
        servidor(18433, "NO_ABRIR");
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(2, 18433)))
            using (Ui.Dialogos dialogos = new Ui.Dialogos())
            {
                formulario.Show();
                // The only message box is the refusal; the form then hides itself and never writes
                // a state file for lot 2.
                Assert.Equal("El Nº procesamiento: 2 se encuentra en estado No Abrir por lo que el proceso no puede continuar", dialogos.mensajes.Single());
                Assert.False(formulario.Visible);
                Assert.False(File.Exists(Path.Combine(salida, "2.estado")));
            }
        });
    }

    [Fact]
    public void VerDocumento()
    {
        servidor(18432);
        int paginas = 0;
        int visores = 0;
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(3)))
            using (Ui.Dialogos dialogos = new Ui.Dialogos(dialogo => { visores++; paginas = Ui.campo<FlowLayoutPanel>(dialogo, "pnlPaginas").Controls.Count; }))
            {
                formulario.Show();
                // A double click on a column header opens no viewer.
                Ui.pulsar(formulario, "dgvListaDocumentos_CellDoubleClick", new DataGridViewCellEventArgs(1, -1));
                // Row 1 is b.pdf, so one viewer opens and shows two pages.
                Ui.pulsar(formulario, "dgvListaDocumentos_CellDoubleClick", new DataGridViewCellEventArgs(1, 1));
            }
        });
        Assert.Equal(new[] { 1, 2 }, new[] { visores, paginas });
        // The viewer works on a temporary copy named after the processing number and the file
        // name.
        Assert.Equal(File.ReadAllBytes(Path.Combine(entrada, "b.pdf")), File.ReadAllBytes(Path.GetTempPath() + "sfc-visor-tmp-3-b.pdf"));
    }

    [Fact]
    public void ConfigurarFirmaHolografica()
    {
        servidor(18432);
        Ui.enHilo(() =>
        {
            string mostrado = null;
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(4)))
            using (Ui.Dialogos dialogos = new Ui.Dialogos(dialogo =>
            {
                // Read before the edits below, so it holds what the dialog showed from the
                // request.
                mostrado = Ui.campo<TextBox>(dialogo, "txtRazon").Text + "|" + Ui.campo<ComboBox>(dialogo, "cboPagina").SelectedItem + "|" + Ui.campo<NumericUpDown>(dialogo, "nudPosicionY").Value;
                // These edits stay in the form's settings once Dialogos closes the dialog;
                // PosicionY is untouched and keeps 50.
                Ui.campo<CheckBox>(dialogo, "chkAdicionarFirmaHolografica").Checked = false;
                Ui.campo<TextBox>(dialogo, "txtRazon").Text = "Revisado";
                Ui.campo<ComboBox>(dialogo, "cboPagina").SelectedItem = "PRIMERA";
                Ui.campo<NumericUpDown>(dialogo, "nudPosicionX").Value = 70;
                Ui.campo<TextBox>(dialogo, "txtRutaImagen").Text = "firma.png";
            }))
            {
                formulario.Show();
                Ui.pulsar(formulario, "btnConfigurarFirmaHolografica_Click");
                frmConfigurarFirmaHolografica firmaHolografica = Ui.campo<frmConfigurarFirmaHolografica>(formulario, "frmFirmaHolografica");
                Assert.Equal("Aprobado|ULTIMA|50", mostrado);
                Assert.Equal(new object[] { false, "Revisado", "PRIMERA", 70, 50, "firma.png" }, new object[] { firmaHolografica.AdicionarFirmaHolografica, firmaHolografica.Razon, firmaHolografica.Pagina, firmaHolografica.PosicionX, firmaHolografica.PosicionY, firmaHolografica.RutaImagen });
            }
        });
    }

    [Fact]
    public void VistaPrevia()
    {
        servidor(18432);
        string imagen = Path.Combine(entrada, "firma.png");
        // A blank 30 by 12 picture stands as the signature image inside the input folder.
        using (Bitmap firma = new Bitmap(30, 12))
        {
            firma.Save(imagen, System.Drawing.Imaging.ImageFormat.Png);
        }
        int paginas = 0;
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(5)))
            using (Ui.Dialogos dialogos = new Ui.Dialogos(dialogo => paginas = Ui.campo<FlowLayoutPanel>(dialogo, "pnlPaginas").Controls.Count))
            {
                formulario.Show();
                Ui.campo<frmConfigurarFirmaHolografica>(formulario, "frmFirmaHolografica").RutaImagen = imagen;
                Ui.pulsar(formulario, "btnVistaPrevia_Click");
            }
        });
        Assert.Equal(1, paginas);
        // An image subtype in the preview PDF shows the picture was placed on the page.
        Assert.Contains("/Subtype/Image", File.ReadAllText(Path.GetTempPath() + "sfc-visor-firma-holografica.pdf"));
    }

    [Fact]
    public void Firmar()
    {
        servidor(18432);
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(6)))
            using (Ui.Dialogos dialogos = new Ui.Dialogos())
            {
                formulario.Show();
                Ui.elegir(formulario, "Usuario valido");
                Ui.pulsar(formulario, "btnFirmar_Click");
                // Both a.pdf and b.pdf count as files to sign, and both succeed.
                Assert.Equal("Proceso de firma finalizado.\nNumero de archivos a firmar: 2\nFirmados correctamente: 2\nNo firmados: 0", dialogos.mensajes.Single());
            }
        });
        Assert.Equal("FINALIZADO", anotado(6, ".estado"));
        Assert.Equal("C=PE, CN=Usuario valido", anotado(6, ".certificado"));
        // The subject and body get 6, the certificate alias and SGD in place of their placeholder
        // words, joined by a newline.
        Assert.Equal("Lote 6\nFirmado por Usuario valido en SGD", anotado(6, ".correo"));
        // One .pdf.firma per signed document.
        Assert.Equal(2, Directory.GetFiles(salida, "*.pdf.firma").Length);
    }

    [Fact]
    public void FirmarRechazado()
    {
        // This server gets no TSL argument.
        servidor(18434, "PENDIENTE", null);
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(7, 18434)))
            using (Ui.Dialogos dialogos = new Ui.Dialogos())
            {
                formulario.Show();
                // Without a selected certificate the first click only yields the first message.
                Ui.pulsar(formulario, "btnFirmar_Click");
                Ui.elegir(formulario, "Usuario revocado");
                Ui.pulsar(formulario, "btnFirmar_Click");
                Assert.Equal(new[] { "Debe seleccionar un certificado para firmar.", "El certificado seleccionado está revocado o no se pudo comprobar su CRL." }, dialogos.mensajes);
            }
        });
        // Neither refused attempt changes the lot's state.
        Assert.Equal("PENDIENTE", anotado(7, ".estado"));
        // The documents could not be listed: the input folder is missing.
        servidor(18435, "PENDIENTE", "tsl-pe.xml", entorno.ruta("sin-entrada"));
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(10, 18435)))
            using (Ui.Dialogos dialogos = new Ui.Dialogos())
            {
                formulario.Show();
                Ui.elegir(formulario, "Usuario valido");
                Ui.pulsar(formulario, "btnFirmar_Click");
                Assert.Equal("No se ha podido obtener la lista de documentos desde SignFastServer. Favor intente nuevamente.", dialogos.mensajes.Single());
            }
        });
        // A failed document listing also leaves the lot PENDIENTE.
        Assert.Equal("PENDIENTE", anotado(10, ".estado"));
    }

    [Fact]
    public void Cancelar()
    {
        servidor(18432);
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(8)))
            {
                formulario.Show();
                Ui.pulsar(formulario, "btnCancelar_Click");
                // The cancel button records CANCELADO right away.
                Assert.Equal("CANCELADO", anotado(8, ".estado"));
            }
        });
        Ui.enHilo(() =>
        {
            using (frmSignFastClient formulario = new frmSignFastClient(parametros(8)))
            {
                formulario.Show();
                // Reopening the same lot sets it back to PENDIENTE, and closing the window then
                // records CANCELADO as the button does.
                Assert.Equal("PENDIENTE", anotado(8, ".estado"));
                formulario.Close();
                Assert.Equal("CANCELADO", anotado(8, ".estado"));
            }
        });
    }

    [Fact]
    public void LeerSolicitud()
    {
        ParametrosFirma modelo = parametros(9);
        // Only parses the request; no server is needed.
        Assert.Equal(new[] { "/entrada", "9", "http://127.0.0.1:18432", "ULTIMA", "Lote NUMERO_PROCESAMIENTO", "S" }, new[] { modelo.DirectorioEntrada, modelo.NumeroProcesamiento, modelo.UrlServidorFirma, modelo.Pagina, modelo.correoElectronicoAsunto, modelo.validarTsl });
        Assert.Equal("PRIMERA", parametros(9, 18432, "P").Pagina);
    }

    [Fact]
    public void SolicitudAbreVentana()
    {
        servidor(18432);
        // The request goes to the built program as its single quoted argument.
        using (Process programa = Ui.iniciar(string.Format(Solicitud, 9, 18432, "U")))
        {
            Assert.NotNull(Ui.ventana("SignFastClient"));
            // The program records the lot as opened before the check, so the server must run.
            Assert.Equal("PENDIENTE", anotado(9, ".estado"));
            // The window waits for the user, so the test ends the process itself.
            programa.Kill();
        }
    }
}
