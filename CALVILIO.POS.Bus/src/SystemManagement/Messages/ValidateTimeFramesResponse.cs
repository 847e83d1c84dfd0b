/*
 * Reports the outcome of time frame validation as two string arrays, Errors and Warnings. The
 * constructor starts both empty, so an unfilled response reports no messages rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class ValidateTimeFramesResponse : AbstractMessage
    {
        public ValidateTimeFramesResponse()
        {
            this.Errors = new string[] { };
            this.Warnings = new string[] { };
        }

        public string[] Errors { get; set; }

        public string[] Warnings { get; set; }
    }
}
