/*
 * Stores and reads the suspension state of smart-menu ordering with raw SQL on the current
 * unit-of-work session. Delivery and take-away count as suspended when SuspendedSmartMenuOrderType
 * holds a row for their type. Table ordering is tracked per sale center in
 * TableOrderSaleCenterStatus, where a center with no row counts as enabled with an empty message.
 * ResumeAll clears the type rows and rewrites every sale center as enabled.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using NHibernate;
using NHibernate.Transform;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Stack.Persistence;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class NHSmartMenuOrderSuspendService : ISmartMenuOrderSuspendService
	{

		#region ISmartMenuOrderSuspendService Members


		public bool IsDeliverySuspended() {
			return IsSuspended(SmartMenuOrderSettingsType.Delivery);
		}


		public bool IsTakeAwaySuspended() {
			return IsSuspended(SmartMenuOrderSettingsType.TakeAway);
		}


		public bool IsTableOrderSuspendedFor(int saleCenterId) {
			// The ~ operator inverts the bit column, so the result is true when the center's table
			// ordering is disabled.
			return UnitOfWork.CurrentSession.CreateSQLQuery("select ~[Enabled] from TableOrderSaleCenterStatus where SaleCenterId = :saleCenterId")
				.SetParameter("saleCenterId", saleCenterId).UniqueResult<bool>();
		}


		public void SuspendDelivery() {
			Suspend(SmartMenuOrderSettingsType.Delivery);
		}


		public void SuspendTakeAway() {
			Suspend(SmartMenuOrderSettingsType.TakeAway);
		}


		public void ResumeDelivery() {
			Resume(SmartMenuOrderSettingsType.Delivery);
		}


		public void ResumeTakeAway() {
			Resume(SmartMenuOrderSettingsType.TakeAway);
		}


		public void SuspendOrResumeTableOrder(TableOrderSaleCenterStatus[] statuses) {
			// Full replace: sale centers left out of the array lose their row and read back as
			// enabled; an empty array clears every row.
			UnitOfWork.CurrentSession.CreateSQLQuery("delete from TableOrderSaleCenterStatus").ExecuteUpdate();
			statuses.Each(x => UnitOfWork.CurrentSession.CreateSQLQuery("insert into TableOrderSaleCenterStatus(SaleCenterId, [Enabled], [Message]) values (:saleCenterId, :enabled, :message)")
				  .SetParameter("saleCenterId", x.SaleCenterId)
				  .SetParameter("enabled", x.Enabled)
				  .SetParameter("message", x.Message)
				  .ExecuteUpdate());
		}


		public TableOrderSaleCenterStatus[] GetTableOrderStatus() {
			// AliasToBeanConstructor passes columns by position, so the select order Id, Name,
			// Enabled, Message must match this single constructor's parameters.
			var ctor = typeof(TableOrderSaleCenterStatus).GetConstructors().Single();
			return UnitOfWork.CurrentSession.CreateSQLQuery(
				@"select s.Id, s.Name, cast(coalesce(st.[Enabled], 1) as bit) [Enabled], coalesce(st.[Message], '') [Message]
				from SaleCenter s
				left outer join TableOrderSaleCenterStatus st on s.Id = st.SaleCenterId
				where s.DeletionDate is null")
				.SetResultTransformer(Transformers.AliasToBeanConstructor(ctor))
				.List<TableOrderSaleCenterStatus>().ToArray();
		}


		public void ResumeAll() {
			UnitOfWork.CurrentSession.CreateSQLQuery(
				@"delete from SuspendedSmartMenuOrderType")
				.ExecuteUpdate();
			// Keeps each center's message and also drops status rows for deleted sale centers,
			// which the query does not return.
			SuspendOrResumeTableOrder(GetTableOrderStatus().Select(x => new TableOrderSaleCenterStatus(x.SaleCenterId, x.SaleCenterName, true, x.Message)).ToArray());
		}


		public bool IsTableOrderSuspended() {
			var status = GetTableOrderStatus();
			// True only when no sale center is enabled; with no sale centers at all, Any is false
			// and this returns true.
			return !status.Any(x => x.Enabled);
		}

		#endregion


		private bool IsSuspended(SmartMenuOrderSettingsType type) {
			// Suspend deletes before inserting, so through this class a type has at most one row
			// and the count is 0 or 1.
			return UnitOfWork.CurrentSession.CreateSQLQuery("select count(*) from SuspendedSmartMenuOrderType where type = :type").SetParameter("type", type).UniqueResult<int>() == 1;
		}


		private void Suspend(SmartMenuOrderSettingsType type) {
			// Deleting first makes repeated suspends leave a single row instead of duplicates.
			UnitOfWork.CurrentSession.CreateSQLQuery("delete from SuspendedSmartMenuOrderType where type = :type").SetParameter("type", type).ExecuteUpdate();
			UnitOfWork.CurrentSession.CreateSQLQuery("insert into SuspendedSmartMenuOrderType(type) values (:type)").SetParameter("type", type).ExecuteUpdate();
		}


		private void Resume(SmartMenuOrderSettingsType type) {
			// Resuming a type that is not suspended deletes nothing and does not fail.
			UnitOfWork.CurrentSession.CreateSQLQuery("delete from SuspendedSmartMenuOrderType where type = :type").SetParameter("type", type).ExecuteUpdate();
		}

		
	}
}
