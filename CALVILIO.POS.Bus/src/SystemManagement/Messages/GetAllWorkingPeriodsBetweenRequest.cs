/*
 * Requests the working periods between From and To. The constructor defaults them to
 * DateTime.MinValue and DateTime.MaxValue, so a bound left unset spans the full DateTime range.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class GetAllWorkingPeriodsBetweenRequest : AbstractMessage
    {
        public GetAllWorkingPeriodsBetweenRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MaxValue;
        }

        public DateTime From { get; set; }

        public DateTime To { get; set; }
    }
}
