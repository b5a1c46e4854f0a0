// Client of the signing server's GestionarDocumentoCliente service: the SOAP contract, its data
// types and the client, written as a service reference writes them.
using System;
using System.ServiceModel;

namespace appSignFastClientCSharp.WSGestionarDocumentoCliente
{
    /// <summary>
    /// This is the SOAP contract of the signing service. Namespace must match the server, and
    /// ConfigurationName selects the endpoint entry in the application configuration.
    /// XmlSerializerFormat maps public fields and parameters to XML elements by name, so renaming
    /// any of them changes the wire format.
    /// </summary>
    [ServiceContract(Namespace = "http://soap.services.signfastservice/", ConfigurationName = "WSGestionarDocumentoCliente.GestionarDocumentoCliente")]
    [XmlSerializerFormat]
    public interface GestionarDocumentoCliente
    {
        /// <summary>
        /// The parameter name becomes the XML element name, so it must stay as the server expects.
        /// </summary>
        [OperationContract]
        consultarEstadoProcesamientoResponseDTO consultarEstadoProcesamiento(long numeroProcesamiento);

        [OperationContract]
        void actualizarEstadoProcesamiento(actualizarEstadoProcesamientoRequestDTO request);

        /// <summary>
        /// Returns each document of a run as a documentoRemotoHash, which carries the ids that the
        /// other operations take.
        /// </summary>
        [OperationContract]
        respuestaListarDocumentosFirmarResponseDTO listarDocumentosFirmar(long numeroProcesamiento, string tipoProceso, string nombreArchivo);

        [OperationContract]
        void actualizarInformacionCertificado(actualizarInformacionCertificadoRequestDTO request);

        /// <summary>
        /// The documentoRemotoHash in the response is the type that firmarDocumentoiText takes
        /// back, together with remoteSignatureParameters.
        /// </summary>
        [OperationContract]
        obtenerHashDocumentoResponseDTO obtenerHashDocumentoiText(obtenerHashDocumentosRequestDTO request);

        /// <summary>
        /// Sends back a documentoRemotoHash with the same signing certificate parameters. codigo is
        /// returned without any meaning fixed by the contract.
        /// </summary>
        [OperationContract]
        firmarDocumentoResponseDTO firmarDocumentoiText(firmarDocumentoGestionarDocumentoClienteRequestDTO request);

        [OperationContract]
        void enviarCorreoElectronico(long numeroProcesamiento, string asunto, string mensaje);

        [OperationContract]
        byte[] obtenerTslDesdeArchivo();

        [OperationContract]
        respuestaObtenerDocumentoDTO obtenerDocumento(long idDetalleProcesamiento);

        /// <summary>
        /// obtenerImagenHolograficaDesdeServidor is typed as a string, not a bool, so the text must
        /// be whatever the server expects. imagen carries the picture supplied by the client.
        /// </summary>
        [OperationContract]
        byte[] obtenerVistaPreviaFirmaHolografica(int posicionX, int posicionY, string obtenerImagenHolograficaDesdeServidor, string rutaImagenHolograficaServidor, byte[] imagen);
    }

    /// <summary>
    /// The member names are serialized as the XML enum text and must match the server exactly.
    /// Their order also fixes the numeric values 0 to 4.
    /// </summary>
    public enum estadoProcesamiento
    {
        NO_ABRIR,
        PENDIENTE,
        EN_PROCESAMIENTO,
        FINALIZADO,
        CANCELADO
    }

    public class consultarEstadoProcesamientoResponseDTO
    {
        public estadoProcesamiento estadoProcesamiento;
    }

    public class actualizarEstadoProcesamientoRequestDTO
    {
        public long numeroProcesamiento;
        public estadoProcesamiento estadoProcesamiento;
    }

    public class actualizarInformacionCertificadoRequestDTO
    {
        public long numeroProcesamiento;
        public string informacionCertificado;
    }

    /// <summary>
    /// Wraps one byte array. documentoRemotoHash uses it both for the hash and for firmaExterna.
    /// </summary>
    public class toBeSigned
    {
        public byte[] bytes;
    }

    /// <summary>
    /// Ties a document to its run through idProcesamiento and to its detail row through
    /// idDetalleProcesamiento. idDetalleProcesamiento is the key that obtenerDocumento and
    /// obtenerHashDocumentoiText take.
    /// </summary>
    public class documentoRemotoHash
    {
        public long idProcesamiento;
        public long idDetalleProcesamiento;
        public string nombre;
        public toBeSigned hash;
        public toBeSigned firmaExterna;
    }

    public class respuestaListarDocumentosFirmarResponseDTO
    {
        public documentoRemotoHash[] listaDocumentos;
    }

    /// <summary>
    /// Carries the signer's certificate as an encoded byte array, the only form in which the
    /// contract passes a certificate.
    /// </summary>
    public class remoteCertificate
    {
        public byte[] encodedCertificate;
    }

    public class remoteSignatureParameters
    {
        public remoteCertificate signingCertificate;
    }

    /// <summary>
    /// Holds the visible-signature settings sent with the hash request. pagina is a string, and
    /// frmConfigurarFirmaHolografica offers PRIMERA or ULTIMA for it.
    /// </summary>
    public class firmaHolografica
    {
        public byte[] imagen;
        public string motivo;
        public string locacion;
        public string pagina;
        public int posicionX;
        public int posicionY;
        /// <summary>
        /// The field is spelled DeServidor here, while the preview parameter is spelled
        /// DesdeServidor. Each spelling is its own XML name, so neither can be changed on this side
        /// alone.
        /// </summary>
        public string obtenerImagenHolograficaDeServidor;
        public string rutaImagenServidor;
    }

    public class obtenerHashDocumentosRequestDTO
    {
        public long idDetalleProcesamiento;
        public remoteSignatureParameters remoteSignatureParameters;
        public firmaHolografica firmaHolografica;
    }

    public class obtenerHashDocumentoResponseDTO
    {
        public bool procesoExitoso;
        public documentoRemotoHash documentoRemotoHash;
    }

    public class firmarDocumentoGestionarDocumentoClienteRequestDTO
    {
        public documentoRemotoHash documentoRemotoHash;
        public remoteSignatureParameters remoteSignatureParameters;
    }

    public class firmarDocumentoResponseDTO
    {
        public int codigo;
    }

    public class respuestaObtenerDocumentoDTO
    {
        public int codigo;
        public byte[] archivo;
    }

    /// <summary>
    /// Each method forwards to Channel, the proxy that ClientBase builds from the configured
    /// endpoint. With no constructor declared, the implicit parameterless one uses the endpoint
    /// entry for the contract's ConfigurationName. WCF faults and communication errors reach the
    /// caller unchanged, and a faulted client cannot be reused.
    /// </summary>
    public class GestionarDocumentoClienteClient : ClientBase<GestionarDocumentoCliente>, GestionarDocumentoCliente
    {
        public consultarEstadoProcesamientoResponseDTO consultarEstadoProcesamiento(long numeroProcesamiento)
        {
            return Channel.consultarEstadoProcesamiento(numeroProcesamiento);
        }

        public void actualizarEstadoProcesamiento(actualizarEstadoProcesamientoRequestDTO request)
        {
            Channel.actualizarEstadoProcesamiento(request);
        }

        public respuestaListarDocumentosFirmarResponseDTO listarDocumentosFirmar(long numeroProcesamiento, string tipoProceso, string nombreArchivo)
        {
            return Channel.listarDocumentosFirmar(numeroProcesamiento, tipoProceso, nombreArchivo);
        }

        public void actualizarInformacionCertificado(actualizarInformacionCertificadoRequestDTO request)
        {
            Channel.actualizarInformacionCertificado(request);
        }

        public obtenerHashDocumentoResponseDTO obtenerHashDocumentoiText(obtenerHashDocumentosRequestDTO request)
        {
            return Channel.obtenerHashDocumentoiText(request);
        }

        public firmarDocumentoResponseDTO firmarDocumentoiText(firmarDocumentoGestionarDocumentoClienteRequestDTO request)
        {
            return Channel.firmarDocumentoiText(request);
        }

        public void enviarCorreoElectronico(long numeroProcesamiento, string asunto, string mensaje)
        {
            Channel.enviarCorreoElectronico(numeroProcesamiento, asunto, mensaje);
        }

        public byte[] obtenerTslDesdeArchivo()
        {
            return Channel.obtenerTslDesdeArchivo();
        }

        public respuestaObtenerDocumentoDTO obtenerDocumento(long idDetalleProcesamiento)
        {
            return Channel.obtenerDocumento(idDetalleProcesamiento);
        }

        public byte[] obtenerVistaPreviaFirmaHolografica(int posicionX, int posicionY, string obtenerImagenHolograficaDesdeServidor, string rutaImagenHolograficaServidor, byte[] imagen)
        {
            return Channel.obtenerVistaPreviaFirmaHolografica(posicionX, posicionY, obtenerImagenHolograficaDesdeServidor, rutaImagenHolograficaServidor, imagen);
        }
    }
}
