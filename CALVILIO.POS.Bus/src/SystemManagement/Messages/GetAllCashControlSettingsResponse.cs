/*
 * Cash control settings get-all response; All overrides the abstract GetAllResponse array and
 * starts as Array.Empty, a shared zero-length array, so an unfilled reply is empty.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllCashControlSettingsResponse : GetAllResponse<SettingsFileInListDTO>
{
    public GetAllCashControlSettingsResponse()
    {
        All = Array.Empty<SettingsFileInListDTO>();
    }

    public override SettingsFileInListDTO[] All { get; set; }
}
