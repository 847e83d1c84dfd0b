using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Create internal customer by user
/// </summary>
[TypeScriptMessage]
public class CreateInternalCustomerRequest : CreateRequest<InternalCustomerForEditionDTO>
{
    /// <summary>
    /// Sets no defaults; all state comes from the create base.
    /// </summary>
    public CreateInternalCustomerRequest()
    {
    }
}
