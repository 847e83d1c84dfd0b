/*
 * Response message with just CanBeDeleted, which the constructor sets false, so the default answer
 * is no.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteSerieResponse : AbstractMessage
    {
        public CanDeleteSerieResponse()
        {
            CanBeDeleted = false;
        }

        public bool CanBeDeleted { get; set; }
    }
}
