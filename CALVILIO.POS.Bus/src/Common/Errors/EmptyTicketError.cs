/*
 * An ErrorMessage type carrying a TicketId and a free-text Message. It has no constructor, so
 * Message starts null.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class EmptyTicketError : ErrorMessage
    {
	    public int TicketId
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
