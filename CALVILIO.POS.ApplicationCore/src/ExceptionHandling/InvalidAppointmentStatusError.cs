using CALVILIO.POS.Bus.Common.Messages;

// A bus error type that 011 does not hold; it belongs beside the other errors in
// CALVILIO.POS.Bus/src/Common/Errors and stands here until it moves there.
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
