/*
 * Request message that carries one integer Id, which the constructor sets to 0, so an unset
 * request names Id 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanChangeUnitToBaseFactorRequest : AbstractMessage
    {
        public CanChangeUnitToBaseFactorRequest()
        {
            Id = 0;
        }

        public int Id { get; set; }
    }
}
