/*
 * Stores custom action buttons and finds one by its action Guid.
 */
using CALVILIO.POS.Domain.Display;
using System;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICustomActionButtonRepository : IRepository<CustomActionButton>
	{
        CustomActionButton FindByActionId(Guid actionId);
    }
}
