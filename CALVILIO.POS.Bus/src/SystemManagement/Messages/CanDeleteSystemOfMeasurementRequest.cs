/*
 * Request message with one integer Id field, which the constructor initialises to 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteSystemOfMeasurementRequest : AbstractMessage
    {
        public CanDeleteSystemOfMeasurementRequest()
        {
            Id = 0;
        }

        public int Id { get; set; }
    }
}
