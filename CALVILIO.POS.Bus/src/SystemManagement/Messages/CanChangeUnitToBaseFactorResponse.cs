/*
 * Response message with a single CanBeChanged flag; the constructor sets it false, so a response
 * nobody fills in answers no.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanChangeUnitToBaseFactorResponse : AbstractMessage
    {
        public CanChangeUnitToBaseFactorResponse()
        {
            CanBeChanged = false;
        }

        public bool CanBeChanged { get; set; }
    }
}
