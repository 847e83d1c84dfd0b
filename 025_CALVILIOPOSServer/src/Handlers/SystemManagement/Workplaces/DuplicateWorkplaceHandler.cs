using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

/// <summary>
/// Builds an unsaved copy of an existing workplace for the client to edit and submit; nothing is
/// persisted by this handler.
/// </summary>
public class DuplicateWorkplaceHandler(IWorkplaceRepository workplaceRepository, IMapper<Domain.Restaurant.Workplace, WorkplaceForEditionDTO> mapper) : AutoCommitMessageHandler<DuplicateWorkplaceRequest>
{
    protected override AbstractMessage Process(DuplicateWorkplaceRequest request)
    {
        var dto = mapper.Map(workplaceRepository.FindById(request.Id));
        // Id 0 marks the copy as new, so saving it creates a workplace instead of overwriting the
        // source.
        dto.Id = 0;
        dto.Name = dto.Name.GetCopyOfText();
        // The connection token is cleared so the copy cannot connect as the source workplace.
        dto.ConnectionToken = string.Empty;
        // Every series selection is reset to Id 0 with its document type kept, so the copy gets no
        // numbering series of its own until one is chosen and never shares the source's document
        // numbering.
        dto.SelectedSalesOrderSerie = new SerieInListDTO{ Id = 0, Type = DocumentType.SALES_ORDER };
        dto.SelectedDeliveryNoteSerie = new SerieInListDTO { Id = 0, Type = DocumentType.DELIVERY_NOTE };
        dto.SelectedBasicInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.SIMPLIFIED_INVOICE };
        dto.SelectedStandardInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.STANDARD_INVOICE };
        dto.SelectedBasicRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.SIMPLIFIED_REFUND };
        dto.SelectedStandardRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.STANDARD_REFUND };
        dto.WebDeliveryNoteSerie = new SerieInListDTO { Id = 0, Type = DocumentType.DELIVERY_NOTE };
        dto.WebBasicInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.SIMPLIFIED_INVOICE };
        dto.WebStandardInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.STANDARD_INVOICE };
        dto.WebBasicRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.SIMPLIFIED_REFUND };
        dto.WebStandardRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.STANDARD_REFUND };
        dto.WebSalesOrderSerie = new SerieInListDTO { Id = 0, Type = DocumentType.WEB_SALES_ORDER };
        // Tax-agency e-invoicing is switched off and its settings replaced with defaults, so the
        // copy never reports under the source's registration.
        dto.EnableTicketBAI = false;
        dto.TicketBAISettings = new TicketBAISettingsDTO();
        return new DuplicateWorkplaceResponse{ Data = dto};
    }
}
