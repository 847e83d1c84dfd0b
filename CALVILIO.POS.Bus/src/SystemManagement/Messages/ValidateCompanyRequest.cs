/*
 * Asks for a company to be validated; the overridden Data carries the CompanyDTO, empty at first,
 * and the request is flagged IsBlocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region ValidateCompany

[TypeScriptMessage(IsBlocking = true)]
public class ValidateCompanyRequest : ValidateRequest<CompanyDTO>
{
    public ValidateCompanyRequest()
    {
        Data = new();
    }

    public override CompanyDTO Data { get; set; }
}

#endregion
