/*
 * An ErrorMessage type that names a ticket by its integer TicketId, its TicketGlobalId or both,
 * plus a Message. Ids left unset remain 0 or Guid.Empty.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class TicketNotFoundError : ErrorMessage
    {
	    public int TicketId
	    {
		    get;
		    set;
	    }

        public Guid TicketGlobalId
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
