/*
 * Answers a request for label printing options by combining the printers reported by the printer
 * manager with an id-and-name list of every label template in the repository. Nothing is written;
 * the response only lists the choices a client can pick from.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Printing;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetPrintLabelOptionsHandler : AutoCommitMessageHandler<GetPrintLabelOptionsRequest>
    {
        private readonly IPrinterManager manager;
        private readonly ILabelRepository repository;

        public GetPrintLabelOptionsHandler(IPrinterManager manager, ILabelRepository repository)
        {
            this.manager = manager;
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetPrintLabelOptionsRequest request)
        {
            // The Select is lazy, and the ToArray below runs it, so the repository is queried once
            // while Process runs. Only Id and Name are copied into each list entry, so the label
            // content stays out of the response.
            var labelTemplates = repository.FindAll().Select(template => new LabelInListDTO
            {
                Id = template.Id,
                Name = template.Name
            });

            return new GetPrintLabelOptionsResponse
            {
                Options = new Bus.Printing.DTOs.PrintLabelOptionsDTO
                {
                    InstalledPrinters = manager.GetInstalledPrinters(),
                    ExistingLabels = labelTemplates.ToArray()
                }
            };
        }
    }
}
