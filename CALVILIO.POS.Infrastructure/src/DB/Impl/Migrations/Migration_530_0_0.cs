/*
 * Applies one batch of schema changes for payments, kitchen displays, customers and sale
 * documents; Up runs each step in a fixed order. HasBeenApplied treats the StartedAt column on
 * DisplayPreparationItem as the marker that the batch has run. Most steps add columns, or join
 * tables with foreign keys. The first step also fills a new Workplace column with a user id chosen
 * for each active workplace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_530_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("DisplayPreparationItem", "StartedAt");
        }

        protected override void Up(IDBContext db)
        {
            AddSmartMenuPaymentUserId(db);
            AddStartedAtToDisplayPreparationItem(db);
            AddConsolidateLinesToKitchenDisplay(db);
            AddPosGroupsToCustomer(db);
            AddProcessedDateToSaleDocuments(db);
            AddNewPosCustomerPosGroupsToWorkplace(db);
            AddCustomerType(db);
            AddRequireCustomerToPaymentMethod(db);
        }

        private void AddRequireCustomerToPaymentMethod(IDBContext db)
        {
            // RequireCustomer defaults to false for existing payment methods. The nullable
            // RequiredCustomerTypeId references CustomerType, so AddCustomerType must run before
            // this step, which is the order Up uses.
            db.AddNotNullColumn("PaymentMethod", "RequireCustomer", "bit", false);
            db.AddNullColumn("PaymentMethod", "RequiredCustomerTypeId", "int");
            db.AddForeignKey("FK_PaymentMethod_RequiredCustomerTypeId_CustomerType", "PaymentMethod", "RequiredCustomerTypeId", "CustomerType");
        }

        private void AddCustomerType(IDBContext db)
        {
            // Two live types (DeletionDate null) can't share a Name, because SQL Server treats
            // nulls as equal in a unique constraint.
            db.ExecuteNonQuery(@"
CREATE TABLE [CustomerType](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[DeletionDate] [datetime] NULL,
	[Name] [nvarchar](120) NOT NULL,
PRIMARY KEY ([Id]),
UNIQUE ([DeletionDate] ASC, [Name] ASC)
)");

            db.AddNullColumn("Customer", "TypeId", "int");
            db.AddForeignKey("FK_Customer_TypeId_CustomerType", "Customer", "TypeId", "CustomerType");
        }

        private void AddProcessedDateToSaleDocuments(IDBContext db)
        {
            db.AddNullColumn("DeliveryNote", "ProcessedDate", "datetime");
            db.AddNullColumn("SalesOrder", "ProcessedDate", "datetime");
            db.AddNullColumn("Invoice", "ProcessedDate", "datetime");
        }

        private void AddNewPosCustomerPosGroupsToWorkplace(IDBContext db)
        {
            // New POS customers default to valid for all POS groups. The join table holds one row
            // per workplace and group pair, and its composite key rejects duplicate pairs.
            db.AddNotNullColumn("Workplace", "NewPosCustomerValidForAllPosGroups", "bit", true);
            db.ExecuteNonQuery(@"
create table NewPosCustomerPosGroups (
       WorkplaceId INT not null,
       PosGroupId INT not null,
       primary key (WorkplaceId, PosGroupId)
    )");

            db.AddForeignKey("FK_NewPosCustomerPosGroups_PosGroupId_PosGroup", "NewPosCustomerPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_NewPosCustomerPosGroups_WorkplaceId_Workplace", "NewPosCustomerPosGroups", "WorkplaceId", "Workplace");
        }

        private void AddPosGroupsToCustomer(IDBContext db)
        {
            // Existing customers default to valid for all POS groups. CustomerPosGroups holds one
            // row per customer and group pair.
            db.AddNotNullColumn("Customer", "ValidForAllPosGroups", "bit", true);
            db.ExecuteNonQuery(@"
create table CustomerPosGroups (
       CustomerId INT not null,
       PosGroupId INT not null,
       primary key (CustomerId, PosGroupId)
    )");

            db.AddForeignKey("FK_CustomerPosGroups_PosGroupId_PosGroup", "CustomerPosGroups", "PosGroupId", "PosGroup");
            db.AddForeignKey("FK_CustomerPosGroups_CustomerId_Customer", "CustomerPosGroups", "CustomerId", "Customer");
        }

        private void AddStartedAtToDisplayPreparationItem(IDBContext db)
        {
            db.AddNullColumn("DisplayPreparationItem", "StartedAt", "datetime");
        }

        private void AddConsolidateLinesToKitchenDisplay(IDBContext db)
        {
            db.AddNotNullColumn("KitchenDisplay", "ConsolidateLines", "bit", false);
        }

        private void AddSmartMenuPaymentUserId(IDBContext db)
        {
            // Every row first gets 0, and the loop below overwrites it for each workplace without
            // a DeletionDate. Deleted workplaces keep 0.
            db.AddNotNullColumn("Workplace", "SmartMenuPaymentUserId", "int", 0);

            var workplaceIds = new List<int>();
            // The ids are collected into a list first, so the per-workplace queries run only after
            // the reader has finished.
            db.ExecuteReader("select Id from Workplace where DeletionDate is null", reader => workplaceIds.Add(Convert.ToInt32(reader[0])));
            workplaceIds.Each(workplaceId =>
            {
                // The candidates are live users valid for all POS groups, plus live users linked
                // through UserPosGroups to a POS group of this workplace. The union drops
                // duplicate ids, and top 1 takes one of them.
                var firstUserId = Convert.ToInt32(db.ExecuteScalar(@"
select top 1 x.Id from 
(
	select 
		Id 
	from 
		[User] u
	where 
		u.DeletionDate is null and u.ValidForAllPosGroups = 1

	union

	select
		u.Id 
	from 
		[User] u 
		inner join UserPosGroups ug on ug.UserId = u.Id
		inner join PosGroup pg on pg.Id = ug.PosGroupId
		inner join Workplace w on w.Id = pg.WorkplaceId
	where 
		u.DeletionDate is null and w.Id = {0}
) x".F(workplaceId)));

                db.ExecuteNonQuery("update Workplace set SmartMenuPaymentUserId = {0} where Id = {1}".F(firstUserId, workplaceId));
            });
        }
    }
}
