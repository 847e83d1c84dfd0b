/*
 * Writes timestamped DEBUG and FATAL lines to a single text file, optionally followed by a
 * delimited exception dump; the file is recreated on each construction and flushed after every
 * write.
 */
using System;
using System.IO;

namespace AgPrinter
{
    public class Log : IDisposable
    {
        private readonly StreamWriter writer;

        public Log(string fileFullPathName)
        {
            // Deleting first means each run's log starts empty, even though the writer below opens
            // in append mode.
            if (File.Exists(fileFullPathName))
            {
                File.Delete(fileFullPathName);
            }

            // AutoFlush pushes every line to disk at once, so lines already written are kept even
            // if Dispose is never reached.
            writer = new StreamWriter(fileFullPathName, true)
            {
                AutoFlush = true
            };
        }

        public void Debug(string msg)
        {
            writer.WriteLine("{0:dd/MM/yyyy HH:mm:ss} DEBUG: {1}", DateTime.Now, msg);
        }

        public void Debug(string message, Exception exception)
        {
            writer.WriteLine("{0:dd/MM/yyyy HH:mm:ss} DEBUG: {1}\r\n----- EXCEPTION -----\r\n{2}\r\n---- END EXCEPTION ----", DateTime.Now, message, exception);
        }

        public void Fatal(string message)
        {
            writer.WriteLine("{0:dd/MM/yyyy HH:mm:ss} FATAL: {1}", DateTime.Now, message);
        }

        public void Fatal(string message, Exception ex)
        {
            writer.WriteLine("{0:dd/MM/yyyy HH:mm:ss} FATAL: {1}\r\n----- EXCEPTION -----\r\n{2}\r\n---- END EXCEPTION ----", DateTime.Now,
                message, ex);
        }

        public void Dispose()
        {
            writer.Close();
        }
    }
}
