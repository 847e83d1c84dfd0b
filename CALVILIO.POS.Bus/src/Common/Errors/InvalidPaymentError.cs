/*
 * An ErrorMessage type that adds one Message string and carries no payment identifier, so that
 * text is its only added detail.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class InvalidPaymentError : ErrorMessage
    {
        public String Message
        {
            get;
            set;
        }
    }
}
