/*
 * An ErrorMessage type carrying a TicketId and a Message string, both left at their defaults until
 * assigned.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class FrozenTicketError : ErrorMessage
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
