/*
 * Builds the editing DTO for a Label. It copies the label's id, name and content. It adds the
 * printers that the printer manager reports as installed and every value of the LabelMediaType and
 * LabelFormat enums as the selectable options.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Infrastructure.Printing;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class LabelToLabelForEditionDTOMapper : IMapper<Label, LabelForEditionDTO>
    {
        private readonly IPrinterManager printerManager;

        public LabelToLabelForEditionDTOMapper(IPrinterManager printerManager)
        {
            this.printerManager = printerManager;
        }

        public LabelForEditionDTO Map(Label source)
        {
            // The installed printers are queried on each call, so the list matches the machine's
            // state at mapping time.
            var dto = new LabelForEditionDTO
            {
                Id = source.Id,
                LabelContent = source.LabelContent,
                Name = source.Name,
                InstalledPrinters = printerManager.GetInstalledPrinters(),
                ExistingMediaTypes = Enum.GetValues(typeof(LabelMediaType)).Cast<LabelMediaType>().ToArray(),
                ExistingLabelFormats = Enum.GetValues(typeof(LabelFormat)).Cast<LabelFormat>().ToArray()
            };

            return dto;
        }
    }
}
