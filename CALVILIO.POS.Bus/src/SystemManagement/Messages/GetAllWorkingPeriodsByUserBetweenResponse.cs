/*
 * Response message returning WorkingPeriodInListDTO items in All, initialised to an empty array so
 * a new instance has a list with zero entries rather than null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllWorkingPeriodsByUserBetweenResponse : AbstractMessage
{
    public GetAllWorkingPeriodsByUserBetweenResponse()
    {
        All = [];
    }

    public WorkingPeriodInListDTO[] All { get; set; }
}
