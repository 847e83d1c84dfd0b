/*
 * An ErrorMessage type that adds one Message string and no version fields of its own.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Common.Errors
{
    public class VersionCompatibilityError : ErrorMessage
    {
        public String Message
        {
            get;
            set;
        }
    }
}
