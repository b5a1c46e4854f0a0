// Replacement for the signing server: keeps each batch's state, serves the PDFs of a folder, hands
// out the bytes to sign, writes the signatures, certificate information and e-mail notice it gets
// into the output folder, returns the TSL it was given and builds the visible-signature preview.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using appSignFastClientCSharp.WSGestionarDocumentoCliente;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace ServidorFirma
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
    public class ServicioGestionarDocumentoCliente : GestionarDocumentoCliente
    {
        private estadoProcesamiento estadoInicial;
        private string carpetaEntrada;
        private string carpetaSalida;
        private string rutaTsl;
        private Dictionary<long, estadoProcesamiento> estados = new Dictionary<long, estadoProcesamiento>();

        public ServicioGestionarDocumentoCliente(estadoProcesamiento estadoInicial, string carpetaEntrada, string carpetaSalida, string rutaTsl)
        {
            this.estadoInicial = estadoInicial;
            this.carpetaEntrada = carpetaEntrada;
            this.carpetaSalida = carpetaSalida;
            this.rutaTsl = rutaTsl;
            Directory.CreateDirectory(carpetaSalida);
        }

        /// <summary>
        /// The input folder's PDFs by name; each one's idDetalleProcesamiento is its position plus
        /// one.
        /// </summary>
        private string[] documentos()
        {
            return Directory.GetFiles(carpetaEntrada, "*.pdf").OrderBy(ruta => ruta, StringComparer.Ordinal).ToArray();
        }

        private string documento(long idDetalleProcesamiento)
        {
            string[] rutas = documentos();
            return idDetalleProcesamiento >= 1 && idDetalleProcesamiento <= rutas.Length ? rutas[idDetalleProcesamiento - 1] : null;
        }

        private void anotar(long numeroProcesamiento, string extension, string texto)
        {
            File.WriteAllText(Path.Combine(carpetaSalida, numeroProcesamiento + extension), texto);
            Console.WriteLine("Procesamiento " + numeroProcesamiento + extension + ": " + texto);
        }

        public consultarEstadoProcesamientoResponseDTO consultarEstadoProcesamiento(long numeroProcesamiento)
        {
            consultarEstadoProcesamientoResponseDTO respuesta = new consultarEstadoProcesamientoResponseDTO();
            lock (estados)
            {
                if (!estados.TryGetValue(numeroProcesamiento, out respuesta.estadoProcesamiento))
                {
                    respuesta.estadoProcesamiento = estadoInicial;
                }
            }
            return respuesta;
        }

        public void actualizarEstadoProcesamiento(actualizarEstadoProcesamientoRequestDTO request)
        {
            lock (estados)
            {
                estados[request.numeroProcesamiento] = request.estadoProcesamiento;
                anotar(request.numeroProcesamiento, ".estado", request.estadoProcesamiento.ToString());
            }
        }

        public respuestaListarDocumentosFirmarResponseDTO listarDocumentosFirmar(long numeroProcesamiento, string tipoProceso, string nombreArchivo)
        {
            List<documentoRemotoHash> lista = new List<documentoRemotoHash>();
            string[] rutas = documentos();
            bool unSoloArchivo = rutas.Any(ruta => Path.GetFileName(ruta) == nombreArchivo);
            for (int posicion = 0; posicion < rutas.Length; posicion++)
            {
                if (!unSoloArchivo || Path.GetFileName(rutas[posicion]) == nombreArchivo)
                {
                    documentoRemotoHash doc = new documentoRemotoHash();
                    doc.idDetalleProcesamiento = posicion + 1;
                    doc.nombre = Path.GetFileName(rutas[posicion]);
                    lista.Add(doc);
                }
            }
            respuestaListarDocumentosFirmarResponseDTO respuesta = new respuestaListarDocumentosFirmarResponseDTO();
            respuesta.listaDocumentos = lista.ToArray();
            return respuesta;
        }

        public void actualizarInformacionCertificado(actualizarInformacionCertificadoRequestDTO request)
        {
            anotar(request.numeroProcesamiento, ".certificado", request.informacionCertificado);
        }

        /// <summary>
        /// The bytes to sign of a document are its SHA-256.
        /// </summary>
        public obtenerHashDocumentoResponseDTO obtenerHashDocumentoiText(obtenerHashDocumentosRequestDTO request)
        {
            obtenerHashDocumentoResponseDTO respuesta = new obtenerHashDocumentoResponseDTO();
            string ruta = documento(request.idDetalleProcesamiento);
            if (ruta != null)
            {
                respuesta.procesoExitoso = true;
                respuesta.documentoRemotoHash = new documentoRemotoHash();
                respuesta.documentoRemotoHash.idDetalleProcesamiento = request.idDetalleProcesamiento;
                respuesta.documentoRemotoHash.hash = new toBeSigned();
                using (SHA256 sha = SHA256.Create())
                {
                    respuesta.documentoRemotoHash.hash.bytes = sha.ComputeHash(File.ReadAllBytes(ruta));
                }
            }
            return respuesta;
        }

        /// <summary>
        /// Writes the document and the signature received into the output folder: 2 when written, 3
        /// when the document is unknown or no signature came.
        /// </summary>
        public firmarDocumentoResponseDTO firmarDocumentoiText(firmarDocumentoGestionarDocumentoClienteRequestDTO request)
        {
            firmarDocumentoResponseDTO respuesta = new firmarDocumentoResponseDTO();
            documentoRemotoHash doc = request.documentoRemotoHash;
            string ruta = doc == null ? null : documento(doc.idDetalleProcesamiento);
            if (ruta == null || doc.firmaExterna == null || doc.firmaExterna.bytes == null || doc.firmaExterna.bytes.Length == 0)
            {
                respuesta.codigo = 3;
                return respuesta;
            }
            string destino = Path.Combine(carpetaSalida, Path.GetFileName(ruta));
            File.Copy(ruta, destino, true);
            File.WriteAllBytes(destino + ".firma", doc.firmaExterna.bytes);
            respuesta.codigo = 2;
            return respuesta;
        }

        public void enviarCorreoElectronico(long numeroProcesamiento, string asunto, string mensaje)
        {
            anotar(numeroProcesamiento, ".correo", asunto + "\n" + mensaje);
        }

        public byte[] obtenerTslDesdeArchivo()
        {
            return rutaTsl == null ? new byte[0] : File.ReadAllBytes(rutaTsl);
        }

        public respuestaObtenerDocumentoDTO obtenerDocumento(long idDetalleProcesamiento)
        {
            respuestaObtenerDocumentoDTO respuesta = new respuestaObtenerDocumentoDTO();
            string ruta = documento(idDetalleProcesamiento);
            if (ruta != null)
            {
                respuesta.codigo = 1;
                respuesta.archivo = File.ReadAllBytes(ruta);
            }
            return respuesta;
        }

        /// <summary>
        /// The first page of the first document with a box at X, Y holding the image: the one
        /// received or, when asked with "S", the one at the server path.
        /// </summary>
        public byte[] obtenerVistaPreviaFirmaHolografica(int posicionX, int posicionY, string obtenerImagenHolograficaDesdeServidor, string rutaImagenHolograficaServidor, byte[] imagen)
        {
            if ("S".Equals(obtenerImagenHolograficaDesdeServidor))
            {
                imagen = File.ReadAllBytes(rutaImagenHolograficaServidor);
            }
            using (PdfDocument original = PdfReader.Open(documentos()[0], PdfDocumentOpenMode.Import))
            using (PdfDocument vistaPrevia = new PdfDocument())
            {
                PdfPage pagina = vistaPrevia.AddPage(original.Pages[0]);
                using (XGraphics grafico = XGraphics.FromPdfPage(pagina))
                {
                    if (imagen != null && imagen.Length != 0)
                    {
                        grafico.DrawImage(XImage.FromStream(new MemoryStream(imagen)), posicionX, posicionY, 150, 60);
                    }
                    grafico.DrawRectangle(XPens.Black, posicionX, posicionY, 150, 60);
                }
                MemoryStream salida = new MemoryStream();
                vistaPrevia.Save(salida, false);
                return salida.ToArray();
            }
        }
    }
}
