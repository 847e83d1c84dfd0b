/*
 * Tracks whether an update for a workplace has been requested and sent. SendUpdate requires Ok,
 * stamps PendingDate and moves to Updating. UpdateSent stamps SendDate and returns to Ok, while
 * AlreadyUpdated and Cancel clear both dates and reset the status to Ok.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Hub;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Hub
{
	public class WorkplaceUpdate : Entity<WorkplaceUpdate>
	{
		protected WorkplaceUpdate()
		{
			PendingDate = null;
			SendDate = null;
			Status = WorkplaceUpdateStatus.Ok;
		}

		public WorkplaceUpdate(Workplace workplace) : this()
		{
			Check.Require(workplace != null, "El local no puede ser nulo");
			Workplace = workplace;
		}

		public virtual DateTime? PendingDate { get; protected set; }

		public virtual DateTime? SendDate { get; protected set; }

		public virtual Workplace Workplace { get; protected set; }

		public virtual WorkplaceUpdateStatus Status { get; protected set; }

		public virtual void SendUpdate()
		{
			// A second request while one is still Updating fails this precondition.
			Check.Require(Status == WorkplaceUpdateStatus.Ok, "El estado de la actualización debe ser Ok");
			PendingDate = SystemTime.NowTruncToSeconds();
			Status = WorkplaceUpdateStatus.Updating;
		}

		public virtual void UpdateSent()
		{
			// Accepts Ok as well as Updating, so a repeated send confirmation is tolerated and
			// refreshes SendDate each time.
			Check.Require(Status.IsIn(WorkplaceUpdateStatus.Updating, WorkplaceUpdateStatus.Ok), "El estado puede estar en Actualizando porque se puede volver a llamar");
			SendDate = SystemTime.NowTruncToSeconds();
			Status = WorkplaceUpdateStatus.Ok;
		}

		public virtual void AlreadyUpdated()
		{
			PendingDate = null;
			SendDate = null;
			Status = WorkplaceUpdateStatus.Ok;
		}

		/// <summary>
		/// Performs the same reset as AlreadyUpdated and has no precondition, so it works from any
		/// status.
		/// </summary>
		public virtual void Cancel()
		{
			PendingDate = null;
			SendDate = null;
			Status = WorkplaceUpdateStatus.Ok;
		}

		public override string ToString()
		{
			return "Actualizaciones/{0}".F(Id);
		}
	}
}
