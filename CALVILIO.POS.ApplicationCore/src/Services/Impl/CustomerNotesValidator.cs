using CALVILIO.Common.Validation;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class CustomerNotesValidator :
        ICustomerNotesValidator, IValidator<CustomerForEditionDTO>
    {
        /// <summary>
        /// An empty notification means the entity is valid.
        /// </summary>
        public Notification Validate(CustomerForEditionDTO entity)
        {
            var notification = new Notification();

            // Notes are required only when ShowNotes is set; whitespace-only notes count as empty,
            // and so do null Notes.
            if (entity.ShowNotes && string.IsNullOrWhiteSpace(entity.Notes))
            {
                notification.AddMessage("ShowNotes", Localize.Text(Res.Msg.MSG_NOTES_CANNOT_BE_EMPTY));
            }

            return notification;
        }
    }
}
