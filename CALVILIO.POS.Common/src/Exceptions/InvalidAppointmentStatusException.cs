using System;

namespace CALVILIO.POS.Common.Exceptions
{
    /// <summary>
    /// An appointment cannot take the change asked for in its present status.
    /// </summary>
    public class InvalidAppointmentStatusException : Exception
    {
        public InvalidAppointmentStatusException(string message) : base(message)
        {
        }
    }
}
