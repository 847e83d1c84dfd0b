/*
 * Implements the appointment repository directly on the current unit-of-work session, with get by
 * id, save and delete.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHAppointmentRepository : IAppointmentRepository
	{

		public Appointment FindById(int id)
		{
			return UnitOfWork.CurrentSession.Get<Appointment>(id);
		}

		public void Save(Appointment entity)
		{
			UnitOfWork.CurrentSession.Save(entity);
		}

		public void Delete(Appointment entity)
		{
			UnitOfWork.CurrentSession.Delete(entity);
		}
	}
}
