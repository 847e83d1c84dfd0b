using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Common.Errors
{
    /// <summary>
    /// Reply to a change that an appointment's status does not allow.
    /// </summary>
    public class InvalidAppointmentStatusError : ErrorMessage
    {
        public string Message { get; set; }
    }
}
