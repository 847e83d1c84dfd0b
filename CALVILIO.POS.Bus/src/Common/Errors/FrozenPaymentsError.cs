/*
 * An ErrorMessage type that adds one Message string and has no field identifying any payment.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class FrozenPaymentsError : ErrorMessage
    {
        public String Message
        {
            get;
            set;
        }

    }
}
