/*
 * Response message returning a PosInListDTO array in AllMasterPos, which the constructor sets to
 * an empty array so a new instance never holds null there.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllMasterPosResponse : AbstractMessage
{
    public GetAllMasterPosResponse()
    {
        AllMasterPos = [];
    }

    public PosInListDTO[] AllMasterPos { get; set; }
}
