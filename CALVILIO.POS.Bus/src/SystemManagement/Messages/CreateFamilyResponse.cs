/*
 * Response to creating a family, where Data holds a FamilyForEditionDTO and starts as an empty one
 * rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateFamilyResponse : CreateResponse<FamilyForEditionDTO>
{
    public CreateFamilyResponse()
    {
        Data = new FamilyForEditionDTO();
    }
    
    public override FamilyForEditionDTO Data { get; set; }
}
