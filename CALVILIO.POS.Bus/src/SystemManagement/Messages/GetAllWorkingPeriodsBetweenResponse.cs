/*
 * Returns the working periods found as WorkingPeriodInListDTO entries in All. The constructor
 * starts All as an empty array rather than null, and the class derives directly from
 * AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class GetAllWorkingPeriodsBetweenResponse : AbstractMessage
    {
        public GetAllWorkingPeriodsBetweenResponse()
        {
            All = new WorkingPeriodInListDTO [] { };
        }

        public WorkingPeriodInListDTO [] All { get; set; }
    }
}
