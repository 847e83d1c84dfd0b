/*
 * Asks the admin bus for the chosen master data types and writes the returned text to the output
 * file as UTF-8, mapping any failure to EXPORT_MASTER_ERROR; unlike the daily export, no date is
 * sent.
 */
using System;
using System.IO;
using System.Text;

using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Infrastructure.Extensions;

namespace IntegrationServices
{
    public class ExportMasterCommand : ICommand
    {
        public ExitCode Execute(Context context)
        {
            try
            {
                // Join on the string array is an extension method from the imported extensions
                // namespace; the message lists the types as parsed, for example customers,users.
                context.Reporter.WriteInfo("Exportando datos maestros ({0})", context.CommandLine.ExportTypes.Join(","));

                var paramsDto = new ExportMasterDataParamsDTO
                {
                    Types = context.CommandLine.ExportTypes
                };

                var request = new ExportMasterDataRequest
                {
                    Params = paramsDto
                };

                var response = context.Process(request).As<ExportMasterDataResponse>();

                // The returned data is written unchanged and replaces any existing file.
                File.WriteAllText(context.CommandLine.FileName, response.Data, Encoding.UTF8);
                return ExitCode.OK;
            }
            catch (Exception ex)
            {
                context.Reporter.WriteError("No ha sido posible exportar datos maestros");
                context.Reporter.WriteException("Error: {0}", ex);
                return ExitCode.EXPORT_MASTER_ERROR;
            }
        }
    }
}
