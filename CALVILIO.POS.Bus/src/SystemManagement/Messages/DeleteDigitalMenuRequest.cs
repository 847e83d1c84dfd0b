using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Blocking message; Id defaults to zero, so the menu to delete must be set explicitly.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteDigitalMenuRequest : DeleteRequest<DigitalMenuInListDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteDigitalMenuRequest"/> class with default values.
    /// </summary>
    public DeleteDigitalMenuRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the digital menu to delete, overridden so it is concrete here.
    /// </summary>
    public override int Id { get; set; }
}
