/*
 * An ErrorMessage type that carries an OrderId, which defaults to zero, and a Message string.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class FrozenSalesOrderError : ErrorMessage
    {
	    public int OrderId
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
