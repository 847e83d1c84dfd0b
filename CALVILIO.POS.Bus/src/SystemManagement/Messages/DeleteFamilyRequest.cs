using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Blocking message; Id defaults to zero, so the family to delete must be set explicitly.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteFamilyRequest : DeleteRequest<FamilyInListDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteFamilyRequest"/> class with default values.
    /// </summary>
    public DeleteFamilyRequest()
    {
        // Casting for exclude this property of typescript message generation
        Id = 0;
    }
    
    /// <summary>
    /// Identifier of the family to delete.
    /// </summary>
    public override int Id { get; set; }
}
