/*
 * Stores and queries DeliveryNote entities on the current unit-of-work session, using HQL,
 * Criteria and QueryOver. Lookups by one id or by a list of ids throw
 * DeliveryNoteNotFoundException when a note is missing, while lookups by ticket or by serial
 * number return null instead. Business-day searches can be narrowed to workplaces by joining
 * through the note's Pos, Group and Workplace associations.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHDeliveryNoteRepository : IDeliveryNoteRepository
    {
        public void Add(DeliveryNote deliveryNote)
        {
            UnitOfWork.CurrentSession.Save(deliveryNote);
        }

        public void Delete(DeliveryNote note)
        {
            UnitOfWork.CurrentSession.Delete(note);
        }

        public DeliveryNote FindById(int id)
        {
            var note = UnitOfWork.CurrentSession.Get<DeliveryNote>(id);
            if (note == null)
            {
                throw new DeliveryNoteNotFoundException(id);
            }
            return note;
        }

        public DeliveryNote FindByTicketId(int ticketId)
        {
            // The fetch join loads the Ticket in the same query as the note; UniqueResult gives
            // null when the ticket has no note.
            return UnitOfWork.CurrentSession
                .CreateQuery(@"
				select d
				from DeliveryNote d inner join fetch d.Ticket t
				where t.Id = :ticketId")
				.SetParameter("ticketId", ticketId)
				.UniqueResult<DeliveryNote>();
        }

        /// <summary>
        /// By default only notes with no ProcessedDate are returned. A null workplaceIds skips the
        /// workplace join entirely, so notes from every workplace are included.
        /// </summary>
        public DeliveryNote[] FindByBusinessDay(DateTime businessDay, int[] workplaceIds = null, bool includeProcessed = false)
        {
            // DistinctRootEntity collapses the repeated root rows that the association joins below
            // can produce, so each note appears once.
            var criteria = DetachedCriteria
                .For<DeliveryNote>()
                .Add(Restrictions.Eq("BusinessDay", businessDay))
                .SetResultTransformer(Transformers.DistinctRootEntity);

            if (!includeProcessed)
            {
                criteria.Add(Restrictions.IsNull("ProcessedDate"));
            }

            if (workplaceIds != null)
            {
                // Walks Pos, then Group, then Workplace, and keeps only notes whose workplace Id
                // is in the given array.
                criteria.CreateCriteria("Pos")
                        .CreateCriteria("Group")
                        .CreateCriteria("Workplace")
                        .Add(Restrictions.In("Id", (ICollection)workplaceIds));
            }

            return criteria.GetExecutableCriteria(UnitOfWork.CurrentSession)
                           .SetMinTimeout(300)
                           .List<DeliveryNote>()
                           .ToArray();
        }

        public DeliveryNote[] FindByIds(int[] deliveryNoteIds)
        {
            var notes = UnitOfWork.CurrentSession.QueryOver<DeliveryNote>()
                                .WhereRestrictionOn(x => x.Id).IsIn(deliveryNoteIds)
                                .TransformUsing(Transformers.DistinctRootEntity)
                                .List()
                                .ToArray();

            // Looks for the first requested id that has no loaded note. For example, requesting 4
            // and 7 when only 4 exists gives 7, and the call throws. A result of 0 means every id
            // was found, so a requested id of 0 is never reported as missing.
            int idNotFound = deliveryNoteIds.FirstOrDefault(x => notes.All(note => note.Id != x));
            if (idNotFound != 0)
            {
                throw new DeliveryNoteNotFoundException(idNotFound);
            }

            return notes;
        }

        public DeliveryNote FindBySerialNumber(string serie, int number)
        {
            return UnitOfWork.CurrentSession.QueryOver<DeliveryNote>()
                .Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
                .SingleOrDefault();
        }
    }
}
