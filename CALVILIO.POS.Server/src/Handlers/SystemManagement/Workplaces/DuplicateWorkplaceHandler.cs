/*
 * Builds an unsaved copy of an existing workplace for the client to edit. The stored workplace is
 * mapped to the edition DTO, and then the fields that must not carry over are reset on that DTO.
 * Nothing is written back; the response carries only the prepared DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class DuplicateWorkplaceHandler(IWorkplaceRepository workplaceRepository, IMapper<Domain.Restaurant.Workplace, WorkplaceForEditionDTO> mapper) : AutoCommitMessageHandler<DuplicateWorkplaceRequest>
{
    protected override AbstractMessage Process(DuplicateWorkplaceRequest request)
    {
        var dto = mapper.Map(workplaceRepository.FindById(request.Id));
        // Id 0 detaches the copy from the source workplace's identity.
        dto.Id = 0;
        dto.Name = dto.Name.GetCopyOfText();
        // The connection token is emptied so the copy does not share the source's token.
        dto.ConnectionToken = string.Empty;
        // Each series selection, local and web alike, becomes an Id 0 entry that keeps only its
        // document type, so the copy references none of the source's series.
        dto.SelectedSalesOrderSerie = new SerieInListDTO{ Id = 0, Type = DocumentType.SalesOrder };
        dto.SelectedDeliveryNoteSerie = new SerieInListDTO { Id = 0, Type = DocumentType.DeliveryNote };
        dto.SelectedBasicInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.BasicInvoice };
        dto.SelectedStandardInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.StandardInvoice };
        dto.SelectedBasicRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.BasicRefund };
        dto.SelectedStandardRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.StandardRefund };
        dto.WebDeliveryNoteSerie = new SerieInListDTO { Id = 0, Type = DocumentType.DeliveryNote };
        dto.WebBasicInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.BasicInvoice };
        dto.WebStandardInvoiceSerie = new SerieInListDTO { Id = 0, Type = DocumentType.StandardInvoice };
        dto.WebBasicRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.BasicRefund };
        dto.WebStandardRefundSerie = new SerieInListDTO { Id = 0, Type = DocumentType.StandardRefund };
        dto.WebSalesOrderSerie = new SerieInListDTO { Id = 0, Type = DocumentType.SalesOrder };
        // TicketBAI is switched off and its settings replaced with a default DTO, so none of the
        // source's values carry over.
        dto.EnableTicketBAI = false;
        dto.TicketBAISettings = new TicketBAISettingsDTO();
        return new DuplicateWorkplaceResponse{ Data = dto};
    }
}
