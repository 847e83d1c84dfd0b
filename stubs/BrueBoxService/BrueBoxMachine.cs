// Stands in for the BrueBox SOAP service that a CashInfinity cash machine serves on the network
// (at http://<machine>/axis2/services/BrueBoxService): a device, so a plain working replacement on
// loopback. It holds the pieces per denomination (in cents) that its caller gives it and answers
// the operations the point of sale sends: status, clock, event registration, inventory, reset,
// cash-out, collect, cash-in, change, their cancellations and unlocking a unit. Every answer
// carries result 0 and the machine stays idle (status code 1).

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace BrueBoxService
{
    public class BrueBoxMachine : IDisposable
    {
        private static readonly XNamespace SOAP = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace BB = "http://www.glory.co.jp/bruebox.xsd";

        private readonly HttpListener listener = new HttpListener();
        private readonly SortedDictionary<int, int> pieces;
        private readonly object sync = new object();
        private readonly Thread thread;
        private int cashIn;

        /// <summary>Serves on the given loopback port, holding the given pieces per denomination in cents.</summary>
        public BrueBoxMachine(int port, IDictionary<int, int> piecesByCents)
        {
            pieces = new SortedDictionary<int, int>(piecesByCents);
            Url = $"http://127.0.0.1:{port}/axis2/services/BrueBoxService/";
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "BrueBox machine" };
            thread.Start();
        }

        public string Url { get; }

        /// <summary>The names of the operations received, in order.</summary>
        public List<string> Received { get; } = new List<string>();

        /// <summary>Where the point of sale asked for the machine's events to be sent.</summary>
        public string EventsAddress { get; private set; }

        public int PiecesOf(int cents)
        {
            lock (sync)
            {
                return pieces.TryGetValue(cents, out var n) ? n : 0;
            }
        }

        /// <summary>A customer puts a piece into the machine during a cash-in.</summary>
        public void Insert(int cents)
        {
            lock (sync)
            {
                pieces[cents] = PiecesOf(cents) + 1;
                cashIn += cents;
            }
        }

        public void Dispose()
        {
            listener.Close();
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
                    return;
                }

                try
                {
                    string body;
                    using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    var request = XDocument.Parse(body).Root.Element(SOAP + "Body").Elements().First();
                    var answer = new XDocument(new XElement(SOAP + "Envelope", new XElement(SOAP + "Body", Answer(request))));
                    var bytes = Encoding.UTF8.GetBytes(answer.ToString(SaveOptions.DisableFormatting));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception e)
                {
                    context.Response.StatusCode = 500;
                    var bytes = Encoding.UTF8.GetBytes(e.Message);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
        }

        private XElement Answer(XElement request)
        {
            // "ChangeRequest" is answered with "ChangeResponse", and so on.
            var operation = request.Name.LocalName.Substring(0, request.Name.LocalName.Length - "Request".Length);
            lock (sync)
            {
                Received.Add(operation);
                // The answer is named in the namespace the request was (clients differ in that).
                var response = new XElement(request.Name.Namespace + (operation + "Response"),
                    new XAttribute(XNamespace.Xmlns + "n", BB.NamespaceName),
                    new XAttribute(BB + "result", "0"),
                    new XElement(BB + "Id", ""),
                    new XElement(BB + "SeqNo", ""),
                    new XElement(BB + "User", ""));

                switch (operation)
                {
                    case "Status":
                        response.Add(Status());
                        break;
                    case "RegisterEvent":
                        EventsAddress = request.Element(BB + "Url")?.Value + ":" + request.Element(BB + "Port")?.Value;
                        break;
                    case "UnRegisterEvent":
                        EventsAddress = null;
                        break;
                    case "Inventory":
                        // Type 3: all the pieces; type 4: those that can be paid out (all of them here).
                        response.Add(Cash("3", pieces), Cash("4", pieces));
                        break;
                    case "Cashout":
                        var paid = Denominations(request);
                        foreach (var d in paid)
                        {
                            if (PiecesOf(d.Key) < d.Value)
                            {
                                response.Attribute(BB + "result").Value = "10";
                                return response;
                            }
                        }
                        foreach (var d in paid)
                        {
                            pieces[d.Key] -= d.Value;
                        }
                        response.Add(Cash("2", paid));
                        break;
                    case "Collect":
                        // What is listed stays in the machine; the rest goes to the collection box.
                        var kept = Denominations(request);
                        foreach (var cents in pieces.Keys.ToList())
                        {
                            pieces[cents] = kept.TryGetValue(cents, out var n) ? Math.Min(n, pieces[cents]) : 0;
                        }
                        break;
                    case "StartCashin":
                        cashIn = 0;
                        break;
                    case "EndCashin":
                    case "CashinCancel":
                        response.Add(new XElement(BB + "ManualDeposit", ""));
                        cashIn = 0;
                        break;
                    case "Change":
                        response.Add(new XElement(BB + "Amount", request.Element(BB + "Amount")?.Value), new XElement(BB + "ManualDeposit", ""), Status());
                        break;
                }
                return response;
            }
        }

        private static XElement Status()
        {
            return new XElement("Status", new XElement(BB + "Code", "1"));
        }

        private static XElement Cash(string type, IEnumerable<KeyValuePair<int, int>> denominations)
        {
            return new XElement("Cash", new XAttribute(BB + "type", type),
                denominations.Select(d => new XElement("Denomination",
                    new XAttribute(BB + "cc", "EUR"),
                    new XAttribute(BB + "fv", d.Key),
                    new XAttribute(BB + "devid", d.Key < 500 ? "2" : "1"),
                    new XElement("Piece", d.Value),
                    new XElement("Status", "0"))));
        }

        private static Dictionary<int, int> Denominations(XElement request)
        {
            return request.Elements("Cash").Elements("Denomination")
                .GroupBy(d => int.Parse(d.Attribute(BB + "fv").Value))
                .ToDictionary(g => g.Key, g => g.Sum(d => int.Parse(d.Element("Piece").Value)));
        }
    }
}
