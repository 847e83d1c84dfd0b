/*
 * Reads a UTF-8 file, sends its whole text to the admin bus for import, and returns OK only when
 * the response reports success. A failure reported by the server shows its error message, while
 * exceptions such as a missing file are reported separately; both map to IMPORT_ERROR.
 */
using System;
using System.IO;
using System.Text;

using CALVILIO.POS.Bus.IntegrationServices.Messages;

namespace IntegrationServices
{
    public class ImportCommand : ICommand
    {
        public ExitCode Execute(Context context)
        {
            try
            {
                context.Reporter.WriteInfo("Importando datos del fichero {0}", context.CommandLine.FileName);

                // The whole file is loaded into memory and sent as a single string.
                string data = File.ReadAllText(context.CommandLine.FileName, Encoding.UTF8);
                var request = new ImportDataRequest
                {
                    Data = data
                };

                var response = context.Process(request).As<ImportDataResponse>();

                if (!response.Success)
                {
                    context.Reporter.WriteError("No ha sido posible importar datos del fichero {0}.\r\n{1}", context.CommandLine.FileName, response.ErrorMessage);
                }

                return response.Success ? ExitCode.OK : ExitCode.IMPORT_ERROR;
            }
            catch (Exception ex)
            {
                context.Reporter.WriteError("No ha sido posible importar datos del fichero {0}", context.CommandLine.FileName);
                context.Reporter.WriteException("Error: {0}", ex);
                return ExitCode.IMPORT_ERROR;
            }
        }
    }
}
