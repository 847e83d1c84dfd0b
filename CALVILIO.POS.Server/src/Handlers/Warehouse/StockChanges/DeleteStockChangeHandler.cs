/*
 * Deletes one stock change on request. It loads the document for modification and fails with a
 * localized domain error when the id is unknown. It then checks that the document's warehouse is
 * not closed and that the sender may delete it. Only then does it remove the document and register
 * an audit event that names it. Process returns an empty response, so the caller learns of failure
 * only through the thrown exceptions.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class DeleteStockChangeHandler : AutoCommitMessageHandler<DeleteStockChangeRequest>
{
    private readonly IStockChangeRepository stockChangeRepository;
    private IAuditEventDAO auditory;
    private IWarehouseDocumentService service;
    private readonly IWarehouseCloseOutRepository closeOutRepository;

    public DeleteStockChangeHandler(IStockChangeRepository stockChangeRepository, IAuditEventDAO auditory,
        IWarehouseDocumentService service, IWarehouseCloseOutRepository closeOutRepository)
    {
        this.stockChangeRepository = stockChangeRepository;
        this.auditory = auditory;
        this.service = service;
        this.closeOutRepository = closeOutRepository;
    }

    protected override AbstractMessage Process(DeleteStockChangeRequest message)
    {
        var stockChange = stockChangeRepository.GetForModification(message.Id);
        if (stockChange == null)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_STOCK_CHANGE_NOT_FOUND));
        }

        // Both checks run before Delete, so a closed warehouse or a refused permission throws and
        // nothing is removed.
        closeOutRepository.AssertWarehouseIsNotClosed(stockChange);
        service.AssertUserCanDeleteStockChange(message.Sender.UserId.Value, message.Id);

        stockChangeRepository.Delete(stockChange);
        // Called on the entity that is still held in memory after the repository delete.
        stockChange.Deleted();

        // The audit text is built from that in-memory entity, so the deleted document can still be
        // described by String(stockChange).
        auditory.Register(Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.StockChange_Delete, message).
            Text(Res.Msg.MSG_STOCK_CHANGE_DELETED, String(stockChange))
            );

        return new DeleteStockChangeResponse();
    }
}
