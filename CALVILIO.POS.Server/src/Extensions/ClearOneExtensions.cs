/*
 * Frames ClearOne card-processor traffic over a NetworkStream. ReadClearOneResponse gathers
 * 1024-byte reads until an ETX byte has arrived, then cuts the bytes down to the STX…ETX span.
 * SendFrame writes a frame and then blocks the calling thread for 500 ms.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
                var temp = new Byte[1024];
                var lastRead = stream.Read(temp, 0, temp.Length);
                // A zero-byte Read means the peer closed the connection. Without this throw, the
                // loop would spin forever waiting for an ETX that cannot come.
                if (lastRead == 0)
                {
                    throw new IOException("The connection was closed before the end of the response.");
                }
                buffer.AddRange(temp.Take(lastRead));
            } while (buffer.All(x => x != Characters.ETX));

            // Leading bytes before STX are dropped. For example, [x, STX, A, ETX, y] becomes [STX,
            // A, ETX, y]. With no STX the start is kept.
            var startIndex = buffer.IndexOf(Characters.STX);
            if (startIndex != -1)
            {
                buffer.RemoveRange(0, startIndex);
            }
            
            // ETX is searched in the already trimmed buffer. The index is -1 only when the sole
            // ETX came before the STX and was removed above; the tail is then left as is.
            var endIndex = buffer.IndexOf(Characters.ETX);
            if (endIndex != -1)
            {
                buffer.RemoveRange(endIndex + 1, buffer.Count - (endIndex + 1));
            }

            return buffer.ToArray();
        }

        public static void SendFrame(this NetworkStream stream, IFrame frame)
        {
            var data = frame.ToByteArray();
            stream.Write(data, 0, data.Length);
            // Every frame sent costs the caller this 500 ms pause, so sending three frames takes
            // at least 1.5 s.
            Thread.Sleep(TimeSpan.FromMilliseconds(500));
        }
    }
}
