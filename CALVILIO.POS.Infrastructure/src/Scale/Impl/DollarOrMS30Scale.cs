/*
 * Reads a weight from a serial scale by sending a one-byte request and parsing the text reply.
 * TryReadWeight first sends '$' and, if that reply does not parse, sends 'P' and tries again. Each
 * reply is collected until a carriage return arrives or about a second passes. Then "kg" is
 * removed and the rest is parsed as an invariant-culture decimal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace CALVILIO.POS.Infrastructure.Scale.Impl
{
    public class DollarOrMS30Scale : IScale
    {
        private static void RequestWeight(SerialPort port, char requestChar)
        {
            port.Write(new[] { (byte)requestChar }, 0, 1);
        }

        private static bool TryReadResponse(SerialPort port, out decimal weight)
        {
            var start = Environment.TickCount;
            var responseBytes = new List<byte>();
            try
            {
                // Polls every 5 ms while less than 1000 ms have passed, and keeps draining bytes
                // that are already buffered after the deadline. A read timeout ends collection
                // quietly, and whatever arrived is still parsed.
                while (port.BytesToRead > 0 || Environment.TickCount - start < 1000)
                {
                    if (port.BytesToRead == 0)
                    {
                        Thread.Sleep(5);
                        continue;
                    }
                    var bytes = new byte[port.BytesToRead];
                    var count = port.Read(bytes, 0, bytes.Length);
                    responseBytes.AddRange(bytes.Take(count));

                    // ASCII 13 = CR (<enter>)
                    if (responseBytes.Contains(13))
                    {
                        break;
                    }
                }
            }
            catch (TimeoutException)
            {
            }

            // For example, the reply " 1.250kg\r" becomes "1.250" and parses to 1.250. An empty
            // reply fails. NumberStyles.Any also accepts signs, group separators and currency
            // symbols.
            return decimal.TryParse(Encoding.ASCII.GetString(responseBytes.ToArray(), 0, responseBytes.Count)
                .Replace("kg", "")
                .Trim(), NumberStyles.Any, CultureInfo.InvariantCulture, out weight);
        }

        public bool TryReadWeight(SerialPort port, out decimal weight)
        {
            // Because of ||, the 'P' request is sent only when the '$' reply fails to parse.
            return TryToReadUsingDollarProtocol(port, out weight) || TryToReadUsingMS30Protocol(port, out weight);
        }

        private static bool TryToReadUsingDollarProtocol(SerialPort port, out decimal weight)
        {
            RequestWeight(port, '$');
            return TryReadResponse(port, out weight);
        }

        private static bool TryToReadUsingMS30Protocol(SerialPort port, out decimal weight)
        {
            RequestWeight(port, 'P');
            return TryReadResponse(port, out weight);
        }
    }
}
