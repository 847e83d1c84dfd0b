/*
 * Sends a file's text to the admin bus for format validation and prints either a confirmation or
 * the server's error message. The exit code is OK only on success, and exceptions such as an
 * unreadable file also become VALIDATE_ERROR.
 */
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using System;
using System.IO;

namespace IntegrationServices
{
    public class ValidateCommand : ICommand
    {
        public ExitCode Execute(Context context)
        {
            try
            {
                context.Reporter.WriteInfo("Validando fichero {0}", context.CommandLine.FileName);

                // No encoding is given, so ReadAllText detects it from a byte order mark and
                // otherwise reads UTF-8.
                string data = File.ReadAllText(context.CommandLine.FileName);
                var request = new ValidateDataRequest
                {
                    Data = data
                };

                var response = context.Process(request).As<ValidateDataResponse>();

                if (response.Success)
                {
                    context.Reporter.WriteInfo("El fichero {0} no contiene ningún error de formato", context.CommandLine.FileName);
                }
                else
                {
                    // The failure text is printed at info level, not through WriteError.
                    context.Reporter.WriteInfo(response.ErrorMessage);
                }

                return response.Success ? ExitCode.OK : ExitCode.VALIDATE_ERROR;
            }
            catch (Exception ex)
            {
                context.Reporter.WriteError("No ha sido posible validar el fichero {0}", context.CommandLine.FileName);
                context.Reporter.WriteException("Error: {0}", ex);
                return ExitCode.VALIDATE_ERROR;
            }
        }
    }
}
