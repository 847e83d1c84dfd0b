/*
 * Company edit response that overrides the abstract Data of EditResponse and sets it to a new
 * CompanyDTO, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditCompanyResponse : EditResponse<CompanyDTO>
{
    public EditCompanyResponse()
    {
        Data = new CompanyDTO();
    }

    public override CompanyDTO Data { get; set; }
}
