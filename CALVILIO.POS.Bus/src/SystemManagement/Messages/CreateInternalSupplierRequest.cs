using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Create internal supplier by user
/// </summary>
[TypeScriptMessage]
public class CreateInternalSupplierRequest : CreateRequest<InternalSupplierForEditionDTO>
{
    /// <summary>
    /// Sets no defaults; all state comes from the create base.
    /// </summary>
    public CreateInternalSupplierRequest()
    {
    }
}
