/*
 * Asks the admin bus for one business day's sales and cash data and writes the returned text to
 * the output file as UTF-8; any exception in the request or the write is reported and turned into
 * EXPORT_ERROR.
 */
using System;
using System.IO;
using System.Text;

using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.IntegrationServices.Messages;

namespace IntegrationServices
{
    public class ExportCommand : ICommand
    {
        public ExitCode Execute(Context context)
        {
            try
            {
                context.Reporter.WriteInfo("Exportando datos del día {0:dd/MM/yyyy}", context.CommandLine.BusinessDate);

                // Only the date part of BusinessDate is sent, so any time of day is dropped.
                var paramsDto = new ExportDataParamsDTO
                {
                    BusinessDay = context.CommandLine.BusinessDate.Date,
                    Types = context.CommandLine.ExportTypes
                };

                var request = new ExportDataRequest
                {
                    Params = paramsDto
                };

                var response = context.Process(request).As<ExportDataResponse>();

                // WriteAllText replaces an existing file, and with Encoding.UTF8 the file starts
                // with a byte order mark.
                File.WriteAllText(context.CommandLine.FileName, response.Data, Encoding.UTF8);
                return ExitCode.OK;
            }
            catch (Exception ex)
            {
                context.Reporter.WriteError("No ha sido posible exportar datos del día {0:dd/MM/yyyy}", context.CommandLine.BusinessDate);
                context.Reporter.WriteException("Error: {0}", ex);
                return ExitCode.EXPORT_ERROR;
            }
        }
    }
}
