/*
 * An ErrorMessage type carrying a TicketId and a Message string. It has no constructor, so both
 * start at their defaults.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class TicketSynchronizationError : ErrorMessage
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
