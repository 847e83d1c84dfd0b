/*
 * Copies a SystemCloseOut into its DTO, flattening its workplace into an Id and a name and
 * wrapping the stored preview text in a PrintPreviewDTO.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SystemCloseOutToSystemCloseOutDTOMapper : IMapper<SystemCloseOut, SystemCloseOutDTO>
    {
        public SystemCloseOutDTO Map(SystemCloseOut source)
        {
            // TaxAmount adds the surcharge total to the tax total, so the DTO carries one combined
            // figure: tax 21.00 and surcharge 5.20 give 26.20. The preview is always tagged with
            // 42 columns, whatever the close-out.
            return new SystemCloseOutDTO
                       {
                           Id = source.Id,
                           WorkplaceId = source.Workplace.Id,
                           WorkplaceName = source.Workplace.Name,
                           Number = source.Number,
                           BusinessDay = source.BusinessDay,
                           GrossAmount = source.TotalGrossAmount,
                           NetAmount = source.TotalNetAmount,
                           TaxAmount = source.TotalTaxAmount + source.TotalSurchargeAmount,
                           ReportPreview = new PrintPreviewDTO
                                               {
                                                   EscPosNumberOfColumns = 42,
                                                   EscPosPreview = source.Preview
                                               }
                       };
        }
    }
}
