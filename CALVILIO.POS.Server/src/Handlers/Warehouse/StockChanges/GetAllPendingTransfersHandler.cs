/*
 * Lists the transfers that still need action from the sender. A draft qualifies when it leaves one
 * of the user's warehouses, and a sent transfer qualifies when it arrives at one. Warehouse ids
 * come from the per-user data service. Transfers come from FindStockChanges, limited to the
 * Transfer type.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class GetAllPendingTransfersHandler : AutoCommitMessageHandler<GetAllPendingTransfersRequest>
{
    private readonly IWarehouseDocumentService service;
    private readonly IDataByUserService dataService;

    public GetAllPendingTransfersHandler(IWarehouseDocumentService service, IDataByUserService dataService)
    {
        this.service = service;
        this.dataService = dataService;
    }

    protected override AbstractMessage Process(GetAllPendingTransfersRequest request)
    {
        // Turned into an array once, so each transfer's Contains check runs against the same fixed
        // list.
        var warehouseIdsByUser = dataService.GetWarehousesBy(request.Sender.UserId.Value).Select(x => x.Id).ToArray();
        // For example, with user warehouses {1, 2}: a Draft from 1 to 5 is kept, and a Sent from 5
        // to 2 is kept. A Sent from 1 to 5 is dropped, and any transfer in a state other than Sent
        // or Draft is dropped.
        var transfers = service.FindStockChanges(request.Sender.UserId.Value, new[] { StockChangeType.Transfer });
        // Los pendientes son aquellos estan sin enviar y los que estan enviados
        var pendings = transfers.Where(t => t.TransferState.IsIn(TransferState.Sent, TransferState.Draft)).
            Where(t => t.TransferState == TransferState.Draft ? //SIN ENVIAR
                warehouseIdsByUser.Contains(t.FromWarehouseId) : //sale del depósito del usuario
                warehouseIdsByUser.Contains(t.ToWarehouseId)).ToArray();//llega al depósito del usuario

        return new GetAllPendingTransfersResponse() { All = pendings };
    }
}
