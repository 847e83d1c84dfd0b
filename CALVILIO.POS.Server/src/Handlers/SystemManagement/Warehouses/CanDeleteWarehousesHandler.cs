/*
 * Checks a batch of warehouses for deletion. Each warehouse whose Id is among request.Ids is
 * passed to the repository's CanDelete, each refusal adds a localized line naming the warehouse,
 * and the overall flag is true only if all of them can be deleted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.Common.Extensions;
using System.Linq;
using System.Text;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class CanDeleteWarehousesHandler : AutoCommitMessageHandler<CanDeleteWarehousesRequest>
    {
    	#region Members
    	
    	private readonly IWarehouseRepository warehouseRepository;
    	
    	#endregion
    	
    	#region Constructors
    	
    	public CanDeleteWarehousesHandler (IWarehouseRepository warehouseRepository)
    	{
    		this.warehouseRepository = warehouseRepository;
    	}
    	
    	#endregion
    	
    	#region Protected methods
    	
    	protected override AbstractMessage Process (CanDeleteWarehousesRequest request)
    	{
    		var canBeDeleted = true;
    		var messageBuilder = new StringBuilder();
    			
    		// Ids that match no existing warehouse are skipped without a message, and an empty Ids
    		// list leaves CanBeDeleted true with an empty message. ToList is needed because
    		// ForEach is a List method.
    		warehouseRepository.FindAll()
    			.Where (x => x.Id.IsIn (request.Ids))
    			.ToList()
    			.ForEach (warehouse => {
    				var canBeDeletedWarehouse = warehouseRepository.CanDelete (warehouse.Id);
    				
    				if(!canBeDeletedWarehouse)
    					messageBuilder.AppendLine (Localize.Text (Res.Msg.MSG_CANNOT_DELETE_WEAREHOUSE, warehouse.Name));
    				
    				// The flag is ANDed rather than returned early, so every selected warehouse is
    				// checked and each blocked one is named. For example, three ids with the
    				// second blocked give false and one message line.
    				canBeDeleted &= canBeDeletedWarehouse;
    			}); 
    		
    		return new CanDeleteWarehousesResponse() { CanBeDeleted = canBeDeleted, Message = messageBuilder.ToString() };
    	}

        #endregion
    }
}
