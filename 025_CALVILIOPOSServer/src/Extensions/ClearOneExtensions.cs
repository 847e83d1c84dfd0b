using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using CALVILIO.POS.Infrastructure.CardProcessor.ClearOne;

namespace CALVILIO.POS.Server.Extensions
{
    public static class ClearOneExtensions
    {
        public static byte[] ReadClearOneResponse(this NetworkStream stream)
        {
            var buffer = new List<byte>();

            do
            {
                if (stream.DataAvailable)
                {
                    var temp = new Byte[1024];
                    var lastRead = stream.Read(temp, 0, temp.Length);
                    buffer.AddRange(temp.Take(lastRead));
                }
                else
                {
                    Thread.Sleep(10);
                }
            } while (buffer.All(x => x != Characters.ETX));

            var startIndex = buffer.IndexOf(Characters.STX);
            if (startIndex != -1)
            {
                buffer.RemoveRange(0, startIndex);
            }
            
            var endIndex = buffer.IndexOf(Characters.ETX);
            if (endIndex != -1)
            {
                buffer.RemoveRange(endIndex, buffer.Count - (endIndex + 1));
            }

            return buffer.ToArray();
        }

        public static void SendFrame(this NetworkStream stream, IFrame frame)
        {
            var data = frame.ToByteArray();
            stream.Write(data, 0, data.Length);
            Thread.Sleep(TimeSpan.FromMilliseconds(500));
        }
    }
}
