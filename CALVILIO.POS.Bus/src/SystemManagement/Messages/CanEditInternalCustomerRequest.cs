using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Gets whether it can be edited or not
/// </summary>
[TypeScriptMessage]
public class CanEditInternalCustomerRequest : AbstractMessage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CanEditInternalCustomerRequest"/> class.
    /// </summary>
    public CanEditInternalCustomerRequest()
    {
        // Zero until the caller sets the internal customer to check.
        Id = 0;
    }
    /// <summary>
    /// Id of the internal Customer
    /// </summary>
    public int Id { get; set; }
}
