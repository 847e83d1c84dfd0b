/*
 * An ErrorMessage type that names a ticket line by LineId, together with its TicketLineStatus and
 * a Message. LineStatus holds the enum's default value when it is not set.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class InvalidTicketLineStateError : ErrorMessage
    {
	    public int LineId
	    {
		    get;
		    set;
	    }

        public TicketLineStatus LineStatus
        {
            get;
            set;
        }

        public String Message
        {
            get;
            set;
        }
    }
}
