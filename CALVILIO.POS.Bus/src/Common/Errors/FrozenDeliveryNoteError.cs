/*
 * An ErrorMessage type that carries a delivery note id as NoteId and a Message string that starts
 * null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class FrozenDeliveryNoteError : ErrorMessage
    {
	    public int NoteId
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
