/*
 * Answers whether a single warehouse, identified by the request Id, may be deleted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class CanDeleteWarehouseHandler : AutoCommitMessageHandler<CanDeleteWarehouseRequest>
    {
    	#region Members
    	
    	private readonly IWarehouseRepository warehouseRepository;
    	
    	#endregion
    	
    	#region Constructors
    	
    	public CanDeleteWarehouseHandler (IWarehouseRepository warehouseRepository)
    	{
    		this.warehouseRepository = warehouseRepository;
    	}
    	
    	#endregion
    	
    	#region Protected methods
    	
    	protected override AbstractMessage Process (CanDeleteWarehouseRequest request)
    	{
    		// The decision is delegated entirely to IWarehouseRepository.CanDelete. Unlike the
    		// multi-warehouse handler, this one builds no explanatory message, so the caller
    		// receives only the flag.
    		return new CanDeleteWarehouseResponse() { CanBeDeleted = warehouseRepository.CanDelete (request.Id) };
    	}

        #endregion
    }
}
