/*
 * Decides whether a stock change may be deleted and collects every reason against it instead of
 * stopping at the first one. It checks the user's permission through the document service, whether
 * any fixes reference the stock change, and whether a warehouse close-out blocks changing its
 * movements. Each failed check appends a localized line, and the change is deletable exactly when
 * no line was appended. The checks signal failure by exceptions, which are turned into booleans
 * here so the handler reports the result instead of throwing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;
using System.Security;
using System.Text;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class CanDeleteStockChangeHandler : AutoCommitMessageHandler<CanDeleteStockChangeRequest>
{
    private readonly IWarehouseDocumentService service;
    private readonly IStockChangeRepository repository;
    private readonly IWarehouseCloseOutRepository closeOutRepository;

    public CanDeleteStockChangeHandler(
        IWarehouseDocumentService service,
        IStockChangeRepository repository,
        IWarehouseCloseOutRepository closeOutRepository
    )
    {
        this.service = service;
        this.repository = repository;
        this.closeOutRepository = closeOutRepository;
    }

    protected override AbstractMessage Process(CanDeleteStockChangeRequest message)
    {
        // The entity is loaded first because the close-out check needs the stock change itself,
        // not just its id.
        var stockChange = repository.GetById(message.StockChangeId);

        var builder = new StringBuilder();

        // The sender must carry a user id; calling Value on a null nullable throws
        // InvalidOperationException.
        if (!UserCanDeleteStockChange(message.Sender.UserId!.Value, message.StockChangeId))
        {
            builder.AppendLine(Localize.Text(Res.Msg.MSG_USER_CANNOT_DELETE_STOCK_CHANGE));
        }

        if (ThereIsAnyStockChangeReferencingStockChangeToDelete(message.StockChangeId))
        {
            builder.AppendLine(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_STOCK_CHANGE_WIT_ASSOCIATED_RECEPTION));
        }

        if (HasWarehouseCloseOut(stockChange, out var validationMessage))
        {
            builder.AppendLine(validationMessage);
        }

        // AppendLine adds a newline even for an empty message, so any failed check makes the
        // reason non-empty.
        var reason = builder.ToString();
        
        return new CanDeleteStockChangeResponse
        {
            CanBeDeleted = string.IsNullOrEmpty(reason), 
            Reason = reason
        };
    }

    /// <summary>
    /// A single fix referencing this stock change is enough to block deletion.
    /// </summary>
    private bool ThereIsAnyStockChangeReferencingStockChangeToDelete(int stockChangeToDelete)
    {
        return repository.FindFixesOfId(stockChangeToDelete).Any();
    }

    /// <summary>
    /// Inverts the close-out assertion: only DomainException is caught and turned into true with
    /// its message, and any other exception propagates.
    /// </summary>
    private bool HasWarehouseCloseOut(StockChange stockChange, out string errorMessage)
    {
        try
        {
            closeOutRepository.AssertCanUpdateMovements(stockChange);
            errorMessage = string.Empty;
            return false;
        }
        catch (DomainException exc)
        {
            errorMessage = exc.Message;
            return true;
        }
    }

    /// <summary>
    /// Only SecurityException is treated as a denial; any other exception propagates to the caller.
    /// </summary>
    private bool UserCanDeleteStockChange(int userId, int stockChangeId)
    {
        try
        {
            service.AssertUserCanDeleteStockChange(userId, stockChangeId);
            return true;
        }
        catch (SecurityException)
        {
            return false;
        }
    }
}
