/*
 * Console entry point that zips a product's logs to a file, taking product and output path from
 * the arguments or defaulting to the assembly's product name and Logs.zip on the desktop.
 */
using System;
using System.IO;
using System.Reflection;

using CALVILIO.POS.Server.Services.Impl;

namespace GetLogs
{
    /// <summary>
    ///   Utility class to retrieve all PV logs.
    /// </summary>
    internal class Program
    {
        private static void Main(string[] args)
        {
            try
            {
                string product = GetDefaultProduct();
                string outputFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Logs.zip");

                // The first argument replaces the product, the second the output path; further
                // ones are ignored.
                if (args.Length != 0)
                {
                    product = args[0];
                }

                if (args.Length > 1)
                {
                    outputFile = args[1];
                }

                ServerLogsZipCompressor serverLogsZipCompressor = new ServerLogsZipCompressor();

                // Console.WriteLine is the progress callback, so status lines print as produced.
                byte[] zipContent = serverLogsZipCompressor.ZipLogsFor(product, Console.WriteLine);

                File.WriteAllBytes(outputFile, zipContent);

                Console.Out.WriteLine("");
                Console.Out.WriteLine("Ficheros comprimidos en {0}", outputFile);
                Console.Out.WriteLine("Proceso finalizado con éxito. Pulse <ENTER> para salir.");
            }
            catch (Exception exception)
            {
                Console.Out.WriteLine("Error fatal al comprimir ficheros: {0}", exception);
                Console.Out.WriteLine("Proceso finalizado con errores. Pulse <ENTER> para salir.");
            }

            // Waits for input after success or failure so the window stays open.
            Console.Read();
        }

        /// <summary>
        /// Gets the default product, which is the one specified in the assembly attribute.
        /// </summary>
        private static string GetDefaultProduct()
        {
            // For example "X Restaurant" gives "X"; a missing attribute throws here and Main
            // reports it as fatal.
            return Assembly.GetExecutingAssembly().GetAttribute<System.Reflection.AssemblyProductAttribute>().Product.Replace("Restaurant", "").Trim();
        }
    }
}
