/*
 * Request to create a family, carrying a FamilyForEditionDTO through the CreateRequest base.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateFamilyRequest : CreateRequest<FamilyForEditionDTO>
{
    public CreateFamilyRequest()
    {
    }
}
