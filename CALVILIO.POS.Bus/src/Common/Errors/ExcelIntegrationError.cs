/*
 * An ErrorMessage type with a single added Message string, which starts null until it is set.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class ExcelIntegrationError : ErrorMessage
    {
        public String Message
        {
            get;
            set;
        }
    }
}
