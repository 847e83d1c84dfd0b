/*
 * An ErrorMessage type that pairs a SyncErrorCode, which starts at the enum's default value, with
 * a free-text Message string.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class SyncError : ErrorMessage
    {

	    public SyncErrorCode Code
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
