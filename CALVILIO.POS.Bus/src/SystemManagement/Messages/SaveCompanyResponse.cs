/*
 * Answers a company save with only what SaveResponse bound to CompanyDTO provides.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class SaveCompanyResponse : SaveResponse<CompanyDTO>
{
}
