// Replacement for the signing server, which can't be had here: hosts on 127.0.0.1 the
// GestionarDocumentoCliente contract that the client uses. It is not part of the product.
using System;
using System.ServiceModel;
using System.Threading;
using appSignFastClientCSharp.WSGestionarDocumentoCliente;

namespace ServidorFirma
{
    public static class Program
    {
        /// <summary>
        /// Usage: ServidorFirma.exe PORT INITIAL_STATE INPUT_FOLDER OUTPUT_FOLDER [TSL_FILE]
        /// </summary>
        public static void Main(string[] args)
        {
            ServicioGestionarDocumentoCliente servicio = new ServicioGestionarDocumentoCliente(
                (estadoProcesamiento)Enum.Parse(typeof(estadoProcesamiento), args[1]), args[2], args[3], args.Length > 4 ? args[4] : null);
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
            ServiceHost host = new ServiceHost(servicio, new Uri("http://127.0.0.1:" + args[0] + "/SignFastService/services/soap/GestionarDocumentoCliente"));
            host.AddServiceEndpoint(typeof(GestionarDocumentoCliente), binding, "");
            host.Open();
            Console.WriteLine("Servidor de firma en " + host.BaseAddresses[0]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
