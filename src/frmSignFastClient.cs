/*
 * Runs a batch-signing window for one processing number given in ParametrosFirma. Load points the
 * SOAP client at the server URL, checks the batch state and marks it PENDIENTE, then fills the
 * certificate list from the current user's personal store and the grid from the server's document
 * list. Signing validates the chosen certificate, then for each document asks the server for a
 * hash, signs it locally with the certificate's RSA key and sends the signature back. The batch
 * state moves through PENDIENTE, EN_PROCESAMIENTO and FINALIZADO, or to CANCELADO on any cancel or
 * close first. Slow steps run inside frmEsperaFirmando dialogs and pass results back only through
 * the form's fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Diagnostics;
using System.ServiceModel;
using appSignFastClientCSharp.WSGestionarDocumentoCliente;
using SignFastCore;
using System.Security.Principal;
using System.Runtime.ExceptionServices;


namespace appSignFastClientCSharp
{
    public partial class frmSignFastClient : Form
    {
        /// <summary>
        /// Set by a click in the certificate list. btnFirmar requires it to be non-null, and
        /// validation and signing both read it.
        /// </summary>
        SFCCertificado certificadoLocalSeleccionado;
        /// <summary>
        /// Parameters for the whole run. Every server call parses NumeroProcesamiento from it with
        /// long.Parse, which throws if the value is not a whole number.
        /// </summary>
        ParametrosFirma parametrosFirma;
        /// <summary>
        /// Filled by cargarDocumentos and stays null if loading fails. Its order matches the grid
        /// rows, and the signing loop walks it in that order.
        /// </summary>
        documentoRemotoHash[] listaDocumentosFirmar;
        /// <summary>
        /// One instance lives as long as this form, so settings made in its dialog or copied from
        /// parametrosFirma in Load persist to the preview and to signing.
        /// </summary>
        frmConfigurarFirmaHolografica frmFirmaHolografica = new frmConfigurarFirmaHolografica();
        GestionarDocumentoClienteClient wsGestionarSignFastServer = new GestionarDocumentoClienteClient();
        /// <summary>
        /// Grid row chosen by a double click. mostrarDocumentoPdf reads it, because the method run
        /// by frmEsperaFirmando takes no arguments.
        /// </summary>
        int posicionFilaDocumentoSeleccionado;
        /// <summary>
        /// Output of the two preview loaders, read afterwards by the frmVisorPdf that opens. Each
        /// loader resets it to null first.
        /// </summary>
        string rutaArchivoTemporalPdf;
        /// <summary>
        /// Written by validarCertificadoSeleccionado and read by btnFirmar after the wait dialog
        /// closes.
        /// </summary>
        bool certificadoSeleccionadoValido = false;
        /// <summary>
        /// Shown when validation fails. The validator replaces it with its own message or with the
        /// missing-TSL text.
        /// </summary>
        string mensajeValidacionCertificadoSeleccionado = "El certificado seleccionado no es válido.";
        /// <summary>
        /// Set only after every document has been attempted, just before FINALIZADO is sent. It
        /// stops FormClosing from then reporting CANCELADO.
        /// </summary>
        private Boolean firmaExitosa = false;
        /// <summary>
        /// These counters are reset at the start of each signing run and shown in the summary
        /// message.
        /// </summary>
        private int totalArchivosFirmar = 0;
        private int totalArchivosFirmados = 0;
        private int totalArchivosNoFirmados = 0;

        /// <summary>
        /// Leaves parametrosFirma null, and Load dereferences it first thing.
        /// </summary>
        public frmSignFastClient()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The usual entry point. The parameters must be set before the form is shown, because Load
        /// uses them at once.
        /// </summary>
        public frmSignFastClient(ParametrosFirma parametrosFirma)
        {
            InitializeComponent();
            this.parametrosFirma = parametrosFirma;
        }

        private void frmFirmaMasiva_Load(object sender, EventArgs e)
        {
            // The service path is appended to UrlServidorFirma as is, so the URL is expected
            // without a trailing slash.
            EndpointAddress endpointWSGestionarSignfastServer = new EndpointAddress(parametrosFirma.UrlServidorFirma + "/SignFastService/services/soap/GestionarDocumentoCliente");
            wsGestionarSignFastServer.Endpoint.Address = endpointWSGestionarSignfastServer;

            // A NO_ABRIR batch stops the run before anything is loaded or any state is written.
            consultarEstadoProcesamientoResponseDTO respuestaEstadoProc = wsGestionarSignFastServer.consultarEstadoProcesamiento(long.Parse(parametrosFirma.NumeroProcesamiento));
            if (respuestaEstadoProc.estadoProcesamiento == estadoProcesamiento.NO_ABRIR)
            {
                MessageBox.Show("El Nº procesamiento: " + parametrosFirma.NumeroProcesamiento + " se encuentra en estado No Abrir por lo que el proceso no puede continuar", "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The batch was not opened, so closing must not mark it CANCELADO.
                this.FormClosing -= frmSignFastClient_FormClosing;
                // Application.Exit does not end this method, so the return is what stops the rest
                // of Load from running.
                Application.Exit();
                return;
            }
            // The batch is marked PENDIENTE before any certificate or document loads, so a failure
            // in loading still leaves the server with this state.
            actualizarEstadoProcesamientoRequestDTO requestDTO = new actualizarEstadoProcesamientoRequestDTO();
            requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
            requestDTO.estadoProcesamiento = estadoProcesamiento.PENDIENTE;
            wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);


            // The certificates load first and the documents second. Each dialog is modal, so the
            // second load starts only after the first returns.
            using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(cargarCertificados, "Cargando certificados ..."))
            {
                frmCargando.ShowDialog(this);
            }

            using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(cargarDocumentos, "Cargando documentos ..."))
            {
                frmCargando.ShowDialog(this);
            }

            // Both branches copy the same reason, page and position. They differ only in the flag,
            // so a value other than "S" or "N" leaves every frmFirmaHolografica setting at its own
            // default.
            if (parametrosFirma.AdicionarFirmaHolografica == "N")
            {
                frmFirmaHolografica.AdicionarFirmaHolografica = false;
                frmFirmaHolografica.Razon = parametrosFirma.Motivo;
                frmFirmaHolografica.Pagina = parametrosFirma.Pagina;
                // Convert.ToInt32 throws if PosicionX or PosicionY is not numeric text, and Load
                // then fails.
                frmFirmaHolografica.PosicionX = Convert.ToInt32(parametrosFirma.PosicionX);
                frmFirmaHolografica.PosicionY = Convert.ToInt32(parametrosFirma.PosicionY);
            }

            if (parametrosFirma.AdicionarFirmaHolografica == "S")
            {
                frmFirmaHolografica.AdicionarFirmaHolografica = true;
                frmFirmaHolografica.Razon = parametrosFirma.Motivo;
                frmFirmaHolografica.Pagina = parametrosFirma.Pagina;
                frmFirmaHolografica.PosicionX = Convert.ToInt32(parametrosFirma.PosicionX);
                frmFirmaHolografica.PosicionY = Convert.ToInt32(parametrosFirma.PosicionY);
            }
        }


        /// <summary>
        /// The base handler runs first, so its hit-test result is available to check.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // A press on the client area is reported to Windows as a press on the title bar. The
            // whole window can then be dragged by any empty spot.
            int WM_NCHITTEST = 0x0084;
            if (m.Msg == WM_NCHITTEST)
            {
                int HTCLIENT = 1;
                int HTCAPTION = 2;
                if (m.Result.ToInt32() == HTCLIENT)
                    m.Result = (IntPtr)HTCAPTION;
            }
        }


        /// <summary>
        /// Each ListView change goes through Invoke, so it runs on the thread that owns the
        /// control. This method therefore works from whatever thread calls it.
        /// </summary>
        private void cargarCertificados()
        {
            lstViewCertificados.Invoke(new Action(() => lstViewCertificados.Clear()));

            ColumnHeader columnaCertificado = new ColumnHeader();
            // A single column without a header. HeaderStyle None hides it, and it is sized to its
            // content at the end.
            lstViewCertificados.Invoke(new Action(() => lstViewCertificados.Columns.Add(columnaCertificado)));

            ListViewItem item = null;

            List<SFCCertificado> lstCertificados = listarCertificadosBibliotecaWindows2();

            foreach (SFCCertificado certificado in lstCertificados)
            {
                // Only certificates that DefaultUsoNoRepudioVerificador rates V are listed. The
                // rest are dropped without any message.
                DefaultUsoNoRepudioVerificador verificador = new DefaultUsoNoRepudioVerificador(certificado);
                if (verificador.validar() == EstadoCertificadoVerificador.V)
                {
                    item = new ListViewItem();
                    item.Text = certificado.alias;
                    // The whole SFCCertificado goes in Tag, and lstViewCertificados_Click reads it
                    // back from there.
                    item.Tag = certificado;
                    // Index 0 is the only image set in imageList1.
                    item.ImageIndex = 0;
                    lstViewCertificados.Invoke(new Action(() => lstViewCertificados.Items.Add(item)));
                }
            }
            lstViewCertificados.Invoke(new Action(() => lstViewCertificados.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent)));

        }

        private void btnCargarCertificados_Click(object sender, EventArgs e)
        {
            using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(cargarCertificados, "Cargando certificados"))
            {
                frmCargando.ShowDialog(this);
            }
        }

        private void btnCargarDocumentos_Click(object sender, EventArgs e)
        {
            using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(cargarDocumentos, "Cargando documentos ..."))
            {
                frmCargando.ShowDialog(this);
            }
        }

        /// <summary>
        /// Clears and refills the grid from the server list for this processing number, process
        /// type and file name. The array is kept in listaDocumentosFirmar for signing.
        /// </summary>
        private void cargarDocumentos()
        {
            // Any failure, a null list included, is only logged. It leaves the grid empty, and
            // btnFirmar refuses to sign while listaDocumentosFirmar is null.
            try
            {
                dgvListaDocumentos.Invoke(new Action(() => dgvListaDocumentos.Rows.Clear()));

                respuestaListarDocumentosFirmarResponseDTO listaDocumentosFirmarDto = wsGestionarSignFastServer.listarDocumentosFirmar(long.Parse(parametrosFirma.NumeroProcesamiento), parametrosFirma.TipoProceso, parametrosFirma.NombreArchivo);
                // If the server returns a null list, Length throws just below, and the catch
                // leaves listaDocumentosFirmar null.
                listaDocumentosFirmar = listaDocumentosFirmarDto.listaDocumentos;

                for (int posicion = 0; posicion < listaDocumentosFirmar.Length; posicion++)
                {
                    // Invoke waits until the insert has run, so the captured posicion still holds
                    // this turn's value. Example: posicion 0 inserts row 0 showing 1 with the
                    // first document's name and id. The id goes into the hidden third column.
                    dgvListaDocumentos.Invoke(new Action(() => dgvListaDocumentos.Rows.Insert(posicion, new Object[] { posicion + 1, listaDocumentosFirmar[posicion].nombre, listaDocumentosFirmar[posicion].idDetalleProcesamiento })));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }


        }


        /// <summary>
        /// Runs the whole signing pass: it gets the key, proves it can be used, then signs each
        /// document's server hash and records the outcome. Every failure to reach the key ends the
        /// run as CANCELADO.
        /// </summary>
        private void firmarDocumentos()
        {

            RSACryptoServiceProvider rsaCsp = null;
            RSACryptoServiceProvider rsaKey = null;

            try
            {
                // The as cast gives null for a key that is not an RSACryptoServiceProvider. The
                // rsaKey check below then skips signing without any message.
                rsaKey = certificadoLocalSeleccionado.x509Certificate.PrivateKey as RSACryptoServiceProvider;
            }
            catch (CryptographicException ex)
            {
                actualizarEstadoProcesamientoRequestDTO requestDTO = new actualizarEstadoProcesamientoRequestDTO();
                requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                requestDTO.estadoProcesamiento = estadoProcesamiento.CANCELADO;
                wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);
                MessageBox.Show("Ha cancelado la operación de firma.", "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Console.WriteLine(ex.StackTrace);
                // After Application.Exit the method continues, but rsaKey is still null, so
                // nothing below runs.
                Application.Exit();
            }

            if (rsaKey != null)
            {

                // A software key is reopened by its container name with a new provider, and
                // PersistKeyInCsp keeps that container from being deleted when the provider is
                // released. A key on a hardware device is used through its own provider as is.
                if (!rsaKey.CspKeyContainerInfo.HardwareDevice)
                {
                    CspParameters cspParams = new CspParameters();
                    cspParams.KeyContainerName = rsaKey.CspKeyContainerInfo.KeyContainerName;
                    // CspParameters.KeyNumber takes 1 for an exchange key and 2 for a signature
                    // key.
                    cspParams.KeyNumber = (rsaKey.CspKeyContainerInfo.KeyNumber == KeyNumber.Exchange) ? 1 : 2;
                    rsaCsp = new RSACryptoServiceProvider(cspParams);
                    rsaCsp.PersistKeyInCsp = true;
                }
                else
                {
                    rsaCsp = rsaKey;
                }

                Boolean accesoLlaveExitoso = false;
                try
                {
                    // A test signature over a fixed text checks that the key can be used before
                    // any server state changes. A CryptographicException here, such as a refused
                    // PIN prompt, is treated as the user cancelling.
                    Byte[] primerHash = rsaCsp.SignData(Encoding.ASCII.GetBytes("signfastclient"), new SHA256Managed());
                    accesoLlaveExitoso = true;
                }
                catch (CryptographicException ex)
                {
                    actualizarEstadoProcesamientoRequestDTO requestDTO = new actualizarEstadoProcesamientoRequestDTO();
                    requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                    requestDTO.estadoProcesamiento = estadoProcesamiento.CANCELADO;
                    wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);
                    MessageBox.Show("El usuario ha cancelado la operacion de firma digital", "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Console.WriteLine(ex.StackTrace);
                    Application.Exit();
                }
                catch (Exception ex)
                {
                    actualizarEstadoProcesamientoRequestDTO requestDTO = new actualizarEstadoProcesamientoRequestDTO();
                    requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                    requestDTO.estadoProcesamiento = estadoProcesamiento.CANCELADO;
                    wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);
                    MessageBox.Show("Ha ocurrido un error al momento de realizar la firma", "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    Console.WriteLine(ex.StackTrace);
                    Application.Exit();
                }

                // This stays false after either catch, so a failed key test skips the whole batch.
                if (accesoLlaveExitoso)
                {
                    actualizarInformacionCertificadoRequestDTO actCertRequestDTO = new actualizarInformacionCertificadoRequestDTO();
                    actCertRequestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                    // Before any document is signed, the server is given the certificate's Subject
                    // string for this batch.
                    actCertRequestDTO.informacionCertificado = certificadoLocalSeleccionado.x509Certificate.Subject;
                    wsGestionarSignFastServer.actualizarInformacionCertificado(actCertRequestDTO);

                    

                    remoteCertificate cert = new remoteCertificate();
                    // The server receives only the public certificate bytes. The private key never
                    // leaves this process.
                    cert.encodedCertificate = certificadoLocalSeleccionado.x509Certificate.RawData;

                    remoteSignatureParameters signatureParameters = new remoteSignatureParameters();                    
                    signatureParameters.signingCertificate = cert;

                    firmaHolografica fh = null;
                    // fh stays null when no holographic signature is wanted, and that null goes in
                    // every hash request.
                    if (frmFirmaHolografica.AdicionarFirmaHolografica)
                    {                        
                        fh = new firmaHolografica();                        
                        if (!String.IsNullOrEmpty(frmFirmaHolografica.RutaImagen))
                        {
                            // With no local image path set, fh.imagen stays null, and the
                            // server-side image settings below are still sent.
                            fh.imagen = File.ReadAllBytes(frmFirmaHolografica.RutaImagen);
                        }                        
                        fh.motivo = frmFirmaHolografica.Razon;
                        fh.locacion = "Lima";
                        // Only the exact text "PRIMERA" selects "P". Any other value, null
                        // included, selects "U".
                        if (frmFirmaHolografica.Pagina == "PRIMERA")
                        {
                            fh.pagina = "P";
                        }
                        else
                        {
                            fh.pagina = "U";
                        }
                        fh.posicionX = frmFirmaHolografica.PosicionX;
                        fh.posicionY = frmFirmaHolografica.PosicionY;

                        fh.obtenerImagenHolograficaDeServidor = parametrosFirma.obtenerImagenHolograficaDesdeServidor;
                        fh.rutaImagenServidor = parametrosFirma.rutaImagenHolograficaServidor;
                    }


                    actualizarEstadoProcesamientoRequestDTO requestDTO = new actualizarEstadoProcesamientoRequestDTO();
                    requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                    // The batch is marked EN_PROCESAMIENTO only after the key test has passed and
                    // the holographic data is ready.
                    requestDTO.estadoProcesamiento = estadoProcesamiento.EN_PROCESAMIENTO;
                    wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);

                    totalArchivosFirmar = listaDocumentosFirmar.Length;
                    totalArchivosFirmados = 0;
                    totalArchivosNoFirmados = 0;

                    // Each document is attempted in turn, and one document's failure does not stop
                    // the others. An exception from a server call does leave this method and skips
                    // FINALIZADO.
                    for (int posDoc = 0; posDoc < listaDocumentosFirmar.Length; posDoc++)
                    {
                        documentoRemotoHash docFirmar = listaDocumentosFirmar[posDoc];

                        obtenerHashDocumentosRequestDTO obtHashDocReqDTO = new obtenerHashDocumentosRequestDTO();
                        obtHashDocReqDTO.idDetalleProcesamiento = docFirmar.idDetalleProcesamiento;
                        obtHashDocReqDTO.remoteSignatureParameters = signatureParameters;
                        obtHashDocReqDTO.firmaHolografica = fh;

                        // The server prepares the document and returns the bytes to be signed,
                        // with the same certificate and holographic settings that are sent again
                        // at the end.
                        obtenerHashDocumentoResponseDTO respObtenerHashDoc = wsGestionarSignFastServer.obtenerHashDocumentoiText(obtHashDocReqDTO);

                        

                        if (respObtenerHashDoc.procesoExitoso)
                        {
                            
                            // SignData computes SHA-256 over the server's bytes, then signs that
                            // digest with the RSA key.
                            Byte[] segundoHash = rsaCsp.SignData(respObtenerHashDoc.documentoRemotoHash.hash.bytes, new SHA256Managed());

                            toBeSigned tbs = new toBeSigned();
                            tbs.bytes = segundoHash;

                            documentoRemotoHash docFirmarRemoto = respObtenerHashDoc.documentoRemotoHash;
                            // The server's own documentoRemotoHash object goes back with the
                            // processing number and this signature added.
                            docFirmarRemoto.idProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                            docFirmarRemoto.firmaExterna = tbs;


                            firmarDocumentoGestionarDocumentoClienteRequestDTO firmarDocClienteReqDTO = new firmarDocumentoGestionarDocumentoClienteRequestDTO();
                            firmarDocClienteReqDTO.documentoRemotoHash = docFirmarRemoto;
                            firmarDocClienteReqDTO.remoteSignatureParameters = signatureParameters;
                            firmarDocumentoResponseDTO respFirmarDoc = wsGestionarSignFastServer.firmarDocumentoiText(firmarDocClienteReqDTO);

                            
                            // Code 2 counts as signed and 3 as not signed. Any other code counts
                            // as neither. Example: five documents whose results are 2, 2, 3 and 4,
                            // and one failed hash, give 2 signed and 2 not signed out of 5.
                            if (respFirmarDoc.codigo == 2)
                            {
                                totalArchivosFirmados++;
                            }
                            else if (respFirmarDoc.codigo == 3)
                            {
                                totalArchivosNoFirmados++;
                            }

                        }
                        else
                        {
                            totalArchivosNoFirmados++;
                        }



                    }

                    // Notificación correo electrónico
                    try
                    {
                        String asunto = "";
                        String mensaje = "";

                        // The literal text "null" is treated as empty. Such a subject, or an empty
                        // one, is sent as an empty string.
                        if (!"null".Equals(parametrosFirma.correoElectronicoAsunto) && !String.IsNullOrEmpty(parametrosFirma.correoElectronicoAsunto))
                        {
                            asunto = parametrosFirma.correoElectronicoAsunto;
                            // The four placeholder words are replaced wherever they appear.
                            // FECHA_FIN_PROCESAMIENTO takes the local time in the current
                            // culture's format.
                            asunto = asunto.Replace("ALIAS_CERTIFICADO", certificadoLocalSeleccionado.alias);
                            asunto = asunto.Replace("APLICATIVO_INVOCADOR", parametrosFirma.AplicativoInvocador);
                            asunto = asunto.Replace("NUMERO_PROCESAMIENTO", parametrosFirma.NumeroProcesamiento);
                            asunto = asunto.Replace("FECHA_FIN_PROCESAMIENTO", DateTime.Now.ToString());
                        }

                        if (!"null".Equals(parametrosFirma.correoElectronicoMensaje) && !String.IsNullOrEmpty(parametrosFirma.correoElectronicoMensaje))
                        {
                            mensaje = parametrosFirma.correoElectronicoMensaje;
                            mensaje = mensaje.Replace("ALIAS_CERTIFICADO", certificadoLocalSeleccionado.alias);
                            mensaje = mensaje.Replace("APLICATIVO_INVOCADOR", parametrosFirma.AplicativoInvocador);
                            mensaje = mensaje.Replace("NUMERO_PROCESAMIENTO", parametrosFirma.NumeroProcesamiento);
                            mensaje = mensaje.Replace("FECHA_FIN_PROCESAMIENTO", DateTime.Now.ToString());
                        }
                        
                        // The server is asked to send mail even when both subject and message are
                        // empty. A failure here is only logged and does not stop FINALIZADO.
                        wsGestionarSignFastServer.enviarCorreoElectronico(long.Parse(parametrosFirma.NumeroProcesamiento), asunto, mensaje);

                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.StackTrace);
                    }




                    // This is set before FINALIZADO is sent. The Application.Exit in btnFirmar
                    // then closes the form without a CANCELADO update.
                    firmaExitosa = true;
                    requestDTO = new actualizarEstadoProcesamientoRequestDTO();
                    requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                    requestDTO.estadoProcesamiento = estadoProcesamiento.FINALIZADO;
                    wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);
                }
            }

        }


        /// <summary>
        /// Downloads the TSL from the server, builds an Indecopi2017CertificadoVerificador for the
        /// selected certificate and stores the result in certificadoSeleccionadoValido and the
        /// message field.
        /// </summary>
        private void validarCertificadoSeleccionado()
        {
            String postPath = System.IO.Path.GetTempPath();
            // The file goes in the user's temp folder under a fixed name, so each validation
            // overwrites it.
            String rutaArchivoTSL = postPath + System.IO.Path.DirectorySeparatorChar + "tsl-pe.xml";
            byte[] tslDescargado = wsGestionarSignFastServer.obtenerTslDesdeArchivo();

            // A null download fails validation with its own message. An empty array is not null
            // and continues without a local TSL file.
            if (tslDescargado == null)
            {
                certificadoSeleccionadoValido = false;
                mensajeValidacionCertificadoSeleccionado = "No se ha podido obtener la TSL desde SignFastServer. Favor intente nuevamente.";
            }
            else
            {
                try
                {

                    Indecopi2017CertificadoVerificador verificador = new Indecopi2017CertificadoVerificador(certificadoLocalSeleccionado);

                    if (tslDescargado.Length != 0)
                    {
                        System.IO.File.WriteAllBytes(rutaArchivoTSL, tslDescargado);
                        verificador.validarTslDesdeArchivo = true;
                        verificador.rutaArchivoTsl = rutaArchivoTSL;
                    }

                    // validarTsl and validarNoRepudio are switched on only by "S". validarCrl is
                    // switched off only by "N". Any other value leaves the verifier's own setting.
                    if ("S".Equals(parametrosFirma.validarTsl))
                    {
                        verificador.validarTsl = true;
                    }

                    if ("S".Equals(parametrosFirma.validarNoRepudio))
                    {
                        verificador.validarNoRepudio = true;
                    }

                    if ("N".Equals(parametrosFirma.validarCrl))
                    {
                        verificador.validarCrl = false;
                    }

                    if (verificador.esValidoParaFirmar())
                    {
                        certificadoSeleccionadoValido = true;
                    }
                    else
                    {
                        certificadoSeleccionadoValido = false;
                        mensajeValidacionCertificadoSeleccionado = verificador.obtenerMensajeRespuestaVerificacion();
                    }
                }
                catch (Exception ex)
                {
                    // An exception only shows its stack trace. The flag stays false, as btnFirmar
                    // set it, so the click ends with the failure message.
                    MessageBox.Show("Ha ocurrido un error: " + ex.StackTrace);
                }
            }
        }

        private void btnFirmar_Click(object sender, EventArgs e)
        {
            // Reset on every click, so a success from an earlier click cannot carry over if
            // validation throws.
            certificadoSeleccionadoValido = false;

            if (certificadoLocalSeleccionado == null)
            {
                MessageBox.Show("Debe seleccionar un certificado para firmar.", "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else if (listaDocumentosFirmar == null)
            {
                // cargarDocumentos failed, so there is no list to sign.
                MessageBox.Show("No se ha podido obtener la lista de documentos desde SignFastServer. Favor intente nuevamente.", "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            else
            {

                // Validation runs before signing in its own modal dialog. Signing starts only
                // after this dialog closes with a valid result.
                using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(validarCertificadoSeleccionado, "Validando certificado seleccionado ..."))
                {
                    frmCargando.ShowDialog(this);
                }

                if (certificadoSeleccionadoValido)
                {
                    using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(firmarDocumentos, "Firmando documentos ..."))
                    {
                        frmCargando.ShowDialog(this);
                    }

                    // The summary is shown after any signing run that returns, then the
                    // application exits. The counters are those set by firmarDocumentos.
                    MessageBox.Show("Proceso de firma finalizado." + "\nNumero de archivos a firmar: " + totalArchivosFirmar + "\nFirmados correctamente: " + totalArchivosFirmados + "\nNo firmados: " + totalArchivosNoFirmados , "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Application.Exit();
                }
                else
                {
                    MessageBox.Show(mensajeValidacionCertificadoSeleccionado, "SignFastClient", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Copies every RSA private component into a BouncyCastle key, with each byte array read as
        /// an unsigned big-endian number. ExportParameters(true) needs a key that allows export.
        /// </summary>
        public static Org.BouncyCastle.Crypto.AsymmetricKeyParameter TransformRSAPrivateKey(AsymmetricAlgorithm privateKey)
        {
            RSACryptoServiceProvider prov = privateKey as RSACryptoServiceProvider;
            RSAParameters rsaParams = prov.ExportParameters(true);

            return new Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters(
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.Modulus),
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.Exponent),
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.D),
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.P),
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.Q),
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.DP),
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.DQ),
                  new Org.BouncyCastle.Math.BigInteger(1, rsaParams.InverseQ));
        }

        /// <summary>
        /// Opens the current user's personal store read-only and keeps only certificates that have
        /// a private key. Each one is wrapped with its alias.
        /// </summary>
        private List<SFCCertificado> listarCertificadosBibliotecaWindows2()
        {
            List<SFCCertificado> certificados = new List<SFCCertificado>();
            SFCCertificado certificado = null;
            X509Store store = new X509Store(StoreName.My);

            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 cert in store.Certificates)
            {
                if (cert.HasPrivateKey)
                {
                    certificado = new SFCCertificado();
                    certificado.x509Certificate = cert;
                    certificado.alias = obtenerAliasCertificado2(cert);
                    certificados.Add(certificado);
                }
            }
            store.Close();

            return certificados;
        }

        public string obtenerAliasCertificado2(X509Certificate2 certificado)
        {
            // Throws for a certificate without a private key. listarCertificadosBibliotecaWindows2
            // only passes certificates that have one.
            if (!certificado.HasPrivateKey)
            {
                throw new ArgumentNullException("El atributo certificado está nulo");
            }

            // The friendly name is used when it is set. Otherwise the simple name from the subject
            // is used.
            if (String.IsNullOrEmpty(certificado.FriendlyName))
            {
                return certificado.GetNameInfo(X509NameType.SimpleName, false);
            }
            else
            {
                return certificado.FriendlyName;
            }
        }

        private void btnConfigurarFirmaHolografica_Click(object sender, EventArgs e)
        {
            // Opened modally with no owner. Its settings stay on the shared instance and are read
            // by the preview and by signing.
            frmFirmaHolografica.ShowDialog();
        }

        private void lstViewCertificados_Click(object sender, EventArgs e)
        {
            // The selection is stored on every click, and btnFirmar uses the last one stored.
            certificadoLocalSeleccionado = (SFCCertificado)lstViewCertificados.SelectedItems[0].Tag;
        }


        /// <summary>
        /// Fetches the chosen row's document by the id in the hidden third column and writes it to
        /// a temp file for the viewer.
        /// </summary>
        private void mostrarDocumentoPdf()
        {
            long idDetalleProcesamiento = long.Parse(dgvListaDocumentos.Rows[posicionFilaDocumentoSeleccionado].Cells[2].Value.ToString());
            rutaArchivoTemporalPdf = null;

            try
            {
                respuestaObtenerDocumentoDTO respuestaDocumento = wsGestionarSignFastServer.obtenerDocumento(idDetalleProcesamiento);

                // rutaArchivoTemporalPdf is set only when codigo is 1. Otherwise it stays null and
                // the viewer opens empty, never with an earlier document.
                if (respuestaDocumento.codigo == 1)
                {
                    // GetFileName keeps only the last part of the shown name, so any folder parts
                    // in it do not end up in the temp path.
                    String nombreDocumento = Path.GetFileName(dgvListaDocumentos.Rows[posicionFilaDocumentoSeleccionado].Cells[1].Value.ToString());

                    // Example: processing number 123 and document a.pdf give
                    // sfc-visor-tmp-123-a.pdf in the temp folder.
                    rutaArchivoTemporalPdf = Path.GetTempPath() + "sfc-visor-tmp-" + parametrosFirma.NumeroProcesamiento + "-" + nombreDocumento;

                    File.WriteAllBytes(rutaArchivoTemporalPdf, respuestaDocumento.archivo);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Asks the server for a preview with the current holographic settings and writes it to a
        /// fixed temp file.
        /// </summary>
        private void mostrarDocumentoPdfFirmaHolografica()
        {
            rutaArchivoTemporalPdf = null;
            try
            {
                String obtenerImagenHolograficaDesdeServidor = "";
                String rutaImagenHolograficaServidor = "";
                byte[] bytesImagenHolografica = null;
                int posicionX = 0;
                int posicionY = 0;

                // Without a holographic signature, the server receives zero positions, empty
                // strings and no image.
                if (frmFirmaHolografica.AdicionarFirmaHolografica)
                {
                    if (!String.IsNullOrEmpty(frmFirmaHolografica.RutaImagen))
                    {
                        bytesImagenHolografica = File.ReadAllBytes(frmFirmaHolografica.RutaImagen);
                    }
                    posicionX = frmFirmaHolografica.PosicionX;
                    posicionY = frmFirmaHolografica.PosicionY;
                    obtenerImagenHolograficaDesdeServidor = parametrosFirma.obtenerImagenHolograficaDesdeServidor;
                    rutaImagenHolograficaServidor = parametrosFirma.rutaImagenHolograficaServidor;
                }

                byte[] archivo = wsGestionarSignFastServer.obtenerVistaPreviaFirmaHolografica(posicionX, posicionY, obtenerImagenHolograficaDesdeServidor, rutaImagenHolograficaServidor, bytesImagenHolografica);
                
                // Null or empty server output leaves the path null, so the viewer gets no file.
                if (archivo != null && archivo.Length != 0)
                {                    

                    rutaArchivoTemporalPdf = Path.GetTempPath() + "sfc-visor-firma-holografica.pdf";

                    File.WriteAllBytes(rutaArchivoTemporalPdf, archivo);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

        private void dgvListaDocumentos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click on a column header gives row -1: there is no document to show.
            if (e.RowIndex < 0)
            {
                return;
            }

            // The row number has to be in a field, because mostrarDocumentoPdf takes no arguments.
            posicionFilaDocumentoSeleccionado = e.RowIndex;

            using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(mostrarDocumentoPdf, "Cargando visor PDF ..."))
            {
                frmCargando.ShowDialog(this);
            }

            // The viewer opens even when loading failed, and then receives a null path.
            frmVisorPdf frmVisor = new frmVisorPdf(rutaArchivoTemporalPdf);
            frmVisor.ShowDialog();

        }

        /// <summary>
        /// Marks the batch CANCELADO and exits. FormClosing then sends CANCELADO a second time,
        /// because firmaExitosa is still false.
        /// </summary>
        private void btnCancelar_Click(object sender, EventArgs e)
        {
            actualizarEstadoProcesamientoRequestDTO requestDTO = new actualizarEstadoProcesamientoRequestDTO();
            requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
            requestDTO.estadoProcesamiento = estadoProcesamiento.CANCELADO;
            wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);
            Application.Exit();
        }

        /// <summary>
        /// Application.Exit also passes through here. Any close before firmaExitosa is set reports
        /// CANCELADO, except for a batch in the no-open state, which detaches this handler.
        /// </summary>
        private void frmSignFastClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Each call parses NumeroProcesamiento again and makes a blocking server call while
            // the form closes.
            if (!firmaExitosa)
            {
                actualizarEstadoProcesamientoRequestDTO requestDTO = new actualizarEstadoProcesamientoRequestDTO();
                requestDTO.numeroProcesamiento = long.Parse(parametrosFirma.NumeroProcesamiento);
                requestDTO.estadoProcesamiento = estadoProcesamiento.CANCELADO;
                wsGestionarSignFastServer.actualizarEstadoProcesamiento(requestDTO);
            }
        }

        /// <summary>
        /// Previews only the holographic signature settings, without any document from the grid.
        /// </summary>
        private void btnVistaPrevia_Click(object sender, EventArgs e)
        {
            using (frmEsperaFirmando frmCargando = new frmEsperaFirmando(mostrarDocumentoPdfFirmaHolografica, "Cargando visor PDF ..."))
            {
                frmCargando.ShowDialog(this);
            }

            // Like the document preview, the viewer opens even when rutaArchivoTemporalPdf stayed
            // null.
            frmVisorPdf frmVisor = new frmVisorPdf(rutaArchivoTemporalPdf);
            frmVisor.ShowDialog();
        }
    }
}
