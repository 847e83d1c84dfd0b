/*
 * Abstract base for list responses; a subclass supplies the typed All array by overriding it.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

public abstract class GetAllByWarehouseResponse<TInList> : AbstractMessage
{
    public abstract TInList[] All { get; set; }
}
