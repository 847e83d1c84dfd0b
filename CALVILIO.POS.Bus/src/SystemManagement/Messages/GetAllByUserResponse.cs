/*
 * Abstract base for list responses: each subclass overrides All to expose a typed array of items.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

public abstract class GetAllByUserResponse<TInList> : AbstractMessage
{
    public abstract TInList[] All { get; set; }
}
