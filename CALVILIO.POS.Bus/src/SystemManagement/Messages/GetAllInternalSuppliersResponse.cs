using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Collects the list of responses for GetAllInternalSuppliersRequest 
/// </summary>
[TypeScriptMessage]
public class GetAllInternalSuppliersResponse : GetAllResponse<InternalSupplierInListDTO>
{
    /// <summary>
    /// Starts with an empty array so callers can enumerate it without a null check.
    /// </summary>
    public GetAllInternalSuppliersResponse()
    {
        All = [];
    }

    /// <summary>
    /// Overridden so the element type is concrete.
    /// </summary>
    public override InternalSupplierInListDTO[] All { get; set; }
}
