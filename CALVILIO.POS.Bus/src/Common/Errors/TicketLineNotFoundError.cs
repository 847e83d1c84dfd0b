/*
 * An ErrorMessage type that names a ticket line three ways: by TicketId, by the line's integer
 * TicketLineId and by its TicketLineGlobalId. Ids left unset stay at 0 or Guid.Empty.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class TicketLineNotFoundError : ErrorMessage
    {
	    public int TicketId
	    {
		    get;
		    set;
	    }

	    public int TicketLineId
	    {
		    get;
		    set;
	    }

        public Guid TicketLineGlobalId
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
