/*
 * Finds appointments by id, and saves and deletes them, without the generic repository base.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IAppointmentRepository
    {
        Appointment FindById(int appointmentId);
        void Save(Appointment appointment);
        void Delete(Appointment appointment);
    }
}
