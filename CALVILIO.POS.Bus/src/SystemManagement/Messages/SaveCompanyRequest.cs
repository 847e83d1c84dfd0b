/*
 * Asks to save a company; the overridden Data holds the CompanyDTO, filled with a new empty
 * instance, and the request is flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region SaveCompany

[TypeScriptMessage(IsBlocking = true)]
public class SaveCompanyRequest : SaveRequest<CompanyDTO>
{
    public SaveCompanyRequest()
    {
        Data = new();
    }

    public override CompanyDTO Data { get; set; }
}
#endregion
