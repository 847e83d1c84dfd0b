// Stands in for the licence activation web service (the SOAP service behind
// ActivationWebServiceSoap: Activate, Activate_v2..v6, ActivateModule, Revalidate, Revalidate_v2,
// Upgrade, Upgrade_v2), which cannot be had here. It listens with HttpListener on loopback, reads
// each SOAP 1.1/1.2 request, and answers every activation, revalidation and upgrade with a
// refusal, the way the service contract carries one: a result whose IsActivated / IsRevalidated /
// IsUpgraded is false, with an ErrorMessage naming the serial(s). It never issues a licence. An
// operation it does not know gets a SOAP fault. Point the client at it through the setting the
// code reads (ServerSettings.AgoraCenter = http://127.0.0.1:<port>, from which AgoraActivationUrl
// is built), or give its Url to an IActivationUrlProvider.
// Run alone: mono LicenceServer.exe <port>   (stops on Enter or when killed)

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LicenceServer
{
    public sealed class RefusingLicenceServer : IDisposable
    {
        private static readonly XNamespace ServiceNs = "http://www.calvilio.es/";
        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";

        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly List<string> received = new List<string>();

        public RefusingLicenceServer(int port = 0)
        {
            Port = port == 0 ? FreePort() : port;
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "RefusingLicenceServer" };
            thread.Start();
        }

        public int Port { get; }

        /// <summary>
        /// Base address, the value for the AgoraCenter setting.
        /// </summary>
        public string BaseUrl => "http://127.0.0.1:" + Port;

        /// <summary>
        /// Address of the activation service, as AgoraActivationUrl builds it.
        /// </summary>
        public string Url => BaseUrl + "/agora/activate.asmx";

        /// <summary>
        /// "Operation serial[,serial]" of every request answered so far.
        /// </summary>
        public string[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        public static void Main(string[] args)
        {
            using (var server = new RefusingLicenceServer(args.Length > 0 ? int.Parse(args[0]) : 0))
            {
                Console.WriteLine("Licence server stand-in (refuses everything) at " + server.Url);
                Console.ReadLine();
            }
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }

                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    try
                    {
                        context.Response.StatusCode = 500;
                        context.Response.Close(Encoding.UTF8.GetBytes(ex.Message), false);
                    }
                    catch (Exception)
                    {
                        // client gone
                    }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string text;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();

            var envelope = XDocument.Parse(text).Root;
            var soapNs = envelope.Name.Namespace;
            var operation = envelope.Element(soapNs + "Body").Elements().First();
            var name = operation.Name.LocalName;

            var serials = operation.Elements(ServiceNs + "serial").Select(x => x.Value)
                .Concat(operation.Elements(ServiceNs + "serials").Elements().Select(x => x.Value))
                .ToArray();
            lock (received) received.Add(name + " " + string.Join(",", serials));

            string flag = name.StartsWith("Activate", StringComparison.Ordinal) ? "IsActivated"
                : name.StartsWith("Revalidate", StringComparison.Ordinal) ? "IsRevalidated"
                : name.StartsWith("Upgrade", StringComparison.Ordinal) ? "IsUpgraded"
                : null;

            XElement body;
            if (operation.Name.Namespace != ServiceNs || flag == null)
            {
                context.Response.StatusCode = 500;
                body = Fault(soapNs, "Unknown operation '" + operation.Name + "'.");
            }
            else
            {
                var message = string.Format(
                    "The licence server is not available here: {0} of serial '{1}' refused.",
                    name, string.Join("', '", serials));
                body = new XElement(ServiceNs + (name + "Response"),
                    new XElement(ServiceNs + (name + "Result"),
                        new XElement(ServiceNs + flag, "false"),
                        new XElement(ServiceNs + "ErrorMessage", message)));
            }

            var reply = new XDocument(new XElement(soapNs + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", soapNs.NamespaceName),
                new XElement(soapNs + "Body", body)));

            context.Response.ContentType = soapNs == Soap12
                ? "application/soap+xml; charset=utf-8"
                : "text/xml; charset=utf-8";
            context.Response.Close(Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting)), false);
        }

        private static XElement Fault(XNamespace soapNs, string reason)
        {
            if (soapNs == Soap12)
                return new XElement(soapNs + "Fault",
                    new XElement(soapNs + "Code", new XElement(soapNs + "Value", "soap:Sender")),
                    new XElement(soapNs + "Reason", new XElement(soapNs + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), reason)));

            return new XElement(Soap11 + "Fault",
                new XElement("faultcode", "soap:Client"),
                new XElement("faultstring", reason));
        }

        public void Dispose()
        {
            try
            {
                listener.Stop();
                listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
