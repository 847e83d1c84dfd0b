/*
 * Request to save a family, sending its FamilyForEditionDTO in Data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SaveFamilyRequest : SaveRequest<FamilyForEditionDTO>
{
    public SaveFamilyRequest()
    {
        // Starts Data as an empty DTO, so it is not null.
        Data = new FamilyForEditionDTO();
    }
    
    public override FamilyForEditionDTO Data { get; set; }
}
