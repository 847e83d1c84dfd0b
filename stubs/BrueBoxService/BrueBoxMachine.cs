// Stands in for the BrueBox SOAP service that a CashInfinity cash machine serves on the network
// (at http://<machine>/axis2/services/BrueBoxService): a device, so a plain working replacement on
// loopback. It holds the pieces per denomination (in cents) that its caller gives it and answers
// the operations the point of sale sends: status, clock, event registration, inventory, reset,
// cash-out, collect, cash-in, change, their cancellations and unlocking a unit. Every answer
// carries result 0 (but a change it cannot pay: 10; a cancelled one: 1) and the machine stays idle
// (status code 1). A change of a positive amount waits, as the machine does, until the pieces put
// in (Insert) reach the amount, then pays out the difference; a negative amount is paid out. Its
// answer lists what was put in (Cash type 1) and what was paid out (type 2). Once events are
// registered it connects to the given address and sends a heartbeat event at once and every 20 s
// (the interval the point of sale expects), each event ended by a zero byte, until unregistered.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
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
        private readonly Dictionary<int, int> putIn = new Dictionary<int, int>();
        private bool changeCancelled;
        private TcpClient events;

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

        /// <summary>A customer puts a piece into the machine during a cash-in or a change.</summary>
        public void Insert(int cents)
        {
            lock (sync)
            {
                pieces[cents] = PiecesOf(cents) + 1;
                putIn[cents] = (putIn.TryGetValue(cents, out var n) ? n : 0) + 1;
                Monitor.PulseAll(sync);
            }
        }

        public void Dispose()
        {
            listener.Close();
            events?.Close();
        }

        /// <summary>Sends a heartbeat at once and every 20 s, until the events connection is closed.</summary>
        private static void HeartBeats(object client)
        {
            var beat = Encoding.ASCII.GetBytes(new XElement("HeartBeatEvent") + "\0");
            try
            {
                for (var stream = ((TcpClient)client).GetStream(); ; Thread.Sleep(TimeSpan.FromSeconds(20)))
                {
                    stream.Write(beat, 0, beat.Length);
                }
            }
            catch (Exception)
            {
                // Unregistered, or the machine stopped.
            }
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
                // One at a time would keep a change's cancellation waiting behind the change.
                new Thread(() => Handle(context)) { IsBackground = true }.Start();
            }
        }

        private void Handle(HttpListenerContext context)
        {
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
                context.Response.ContentLength64 = bytes.Length;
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
                        events?.Close();
                        events = new TcpClient(request.Element(BB + "Url").Value, int.Parse(request.Element(BB + "Port").Value));
                        new Thread(HeartBeats) { IsBackground = true, Name = "BrueBox heartbeats" }.Start(events);
                        break;
                    case "UnRegisterEvent":
                        EventsAddress = null;
                        events?.Close();
                        events = null;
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
                        putIn.Clear();
                        break;
                    case "EndCashin":
                    case "CashinCancel":
                        response.Add(new XElement(BB + "ManualDeposit", ""));
                        putIn.Clear();
                        break;
                    case "Change":
                        var amount = int.Parse(request.Element(BB + "Amount").Value);
                        changeCancelled = false;
                        while (amount > 0 && putIn.Sum(d => d.Key * d.Value) < amount && !changeCancelled)
                        {
                            Monitor.Wait(sync);
                        }
                        var deposited = new Dictionary<int, int>(putIn);
                        putIn.Clear();
                        // Cancelled, the pieces put in go back; a payment gets back what it put in over the amount.
                        var owed = changeCancelled ? deposited.Sum(d => d.Key * d.Value) : amount > 0 ? deposited.Sum(d => d.Key * d.Value) - amount : -amount;
                        var paidOut = PayOut(owed);
                        response.Attribute(BB + "result").Value = paidOut == null ? "10" : changeCancelled ? "1" : "0";
                        response.Add(new XElement(BB + "Amount", amount), new XElement(BB + "ManualDeposit", ""), Status(),
                            Cash("1", deposited), Cash("2", paidOut ?? new Dictionary<int, int>()));
                        break;
                    case "ChangeCancel":
                        changeCancelled = true;
                        Monitor.PulseAll(sync);
                        break;
                }
                return response;
            }
        }

        /// <summary>Takes the pieces for the amount out, the largest first; null (and nothing taken) when they cannot make it.</summary>
        private Dictionary<int, int> PayOut(int cents)
        {
            var paid = new Dictionary<int, int>();
            foreach (var d in pieces.Keys.Reverse())
            {
                var n = Math.Min(cents / d, pieces[d]);
                if (n > 0)
                {
                    paid[d] = n;
                    cents -= n * d;
                }
            }
            if (cents != 0)
            {
                return null;
            }
            foreach (var d in paid)
            {
                pieces[d.Key] -= d.Value;
            }
            return paid;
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
