/*
 * Replaces per-sale-center prices with price lists. Up removes ticket lines that have no ticket
 * and creates one 'SC' price list per sale center. It points each sale center's default and
 * current list at that new list. It then stamps ticket lines and addins with their sale center's
 * default list. Finally it moves SaleCenterPrice rows into ProductPrice and drops SaleCenterPrice.
 * Each step reads data written by the one before it, so the order in Up must be kept.
 */
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

	public class Migration_2_0_2 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("PriceList");
		}

		protected override void Up(IDBContext db)
		{
			DeleteOrphanTicketLines(db);
			CreatePriceListTable(db);
			UpdateSaleCenterTable(db);
			UpdateTicketTable(db);
			CreateProductPrices(db);
		}

		private static void DeleteOrphanTicketLines(IDBContext db)
		{
			// Addins go first: once their lines are deleted, this subquery could no longer find
			// them.
			db.ExecuteNonQuery(@"
			delete from TicketLineAddin where TicketLineId in (select Id from TicketLine where TicketId is null)
			");

			db.ExecuteNonQuery(@"
			delete from TicketLine where TicketId is null
			");
		}

		private static void CreatePriceListTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
			create table PriceList (
				Id INT IDENTITY NOT NULL,
				PriceListType NVARCHAR(2) not null,
				DeletionDate DATETIME null,
				Name NVARCHAR(120) not null,
				TicketType INT not null,
				primary key (Id),
				unique (DeletionDate, Name))
			");

			// Copies every sale center, deleted ones included, so each gets a list with its own
			// name, ticket type and deletion date.
			db.ExecuteNonQuery(@"
			insert into PriceList(Name, PriceListType, TicketType, DeletionDate) 
			select sc.Name, 'SC', sc.TicketType, sc.DeletionDate from SaleCenter sc
			");
		}

		private static void UpdateSaleCenterTable(IDBContext db)
		{
			db.AddNullColumn("SaleCenter", "DefaultPriceListId", "int");
			db.AddNullColumn("SaleCenter", "CurrentPriceListId", "int");

			// Matches each sale center to the list copied from it by name and deletion date.
			// isnull maps a null date on both sides to the same literal, since null never equals
			// null in a join.
			db.ExecuteNonQuery(@"
				update SaleCenter 
					set DefaultPriceListId = PriceList.Id, CurrentPriceListId = PriceList.Id
				from SaleCenter inner join PriceList on 
					PriceList.Name = SaleCenter.Name and 
					isnull(PriceList.DeletionDate, '17530101') = isnull(SaleCenter.DeletionDate, '17530101')
			");

			db.ExecuteNonQuery(@"
				alter table SaleCenter 
				add constraint FK_SaleCenter_DefaultPriceListId_PriceList 
					foreign key (DefaultPriceListId) references PriceList");

			db.ExecuteNonQuery(@"
				alter table SaleCenter 
				add constraint FK_SaleCenter_CurrentPriceListId_PriceList 
					foreign key (CurrentPriceListId) references PriceList");

			// Made not null only after the update, which succeeds only if every sale center found
			// its list.
			db.ExecuteNonQuery(@"alter table SaleCenter alter column DefaultPriceListId int not null");
			db.ExecuteNonQuery(@"alter table SaleCenter alter column CurrentPriceListId int not null");
		}

		private static void UpdateTicketTable(IDBContext db)
		{
			db.AddNullColumn("TicketLineAddin", "PriceListId", "int");
			db.AddNullColumn("TicketLine", "PriceListId", "int");

			db.ExecuteNonQuery(@"
				update TicketLine set PriceListId = SaleCenter.DefaultPriceListId
				from TicketLine inner join Ticket on TicketLine.TicketId = Ticket.Id
								inner join SaleCenter on Ticket.SaleCenterId = SaleCenter.Id								
			");

			db.ExecuteNonQuery(@"
				update TicketLineAddin set PriceListId = SaleCenter.DefaultPriceListId
				from TicketLineAddin inner join TicketLine on TicketLineAddin.TicketLineId = TicketLine.Id
									 inner join Ticket on TicketLine.TicketId = Ticket.Id
									 inner join SaleCenter on Ticket.SaleCenterId = SaleCenter.Id
			");

			// Lines with no ticket were deleted earlier because the inner joins above would leave
			// them null, and this alter would then fail.
			db.ExecuteNonQuery(@"alter table TicketLineAddin alter column PriceListId int not null");
			db.ExecuteNonQuery(@"alter table TicketLine alter column PriceListId int not null");
		}

		private static void CreateProductPrices(IDBContext db)
		{
			db.ExecuteNonQuery(@"
			create table ProductPrice (
				PriceListId INT not null,
				Main DECIMAL(12, 3) null,
				Addin DECIMAL(12, 3) null,
				ProductId INT not null,
				primary key (PriceListId, ProductId))
			");

			// Each old sale-center price lands in that center's default list, keyed by
			// (PriceListId, ProductId).
			db.ExecuteNonQuery(@"
				insert into ProductPrice(PriceListId, Main, Addin, ProductId) 
					select sc.DefaultPriceListId, scp.Main, scp.Addin, scp.ProductId 
					from SaleCenterPrice scp inner join SaleCenter sc on scp.SaleCenterId = sc.Id 
			");

			db.ExecuteNonQuery("alter table ProductPrice add constraint FK_ProductPrice_PriceListId_PriceList foreign key (PriceListId) references PriceList");

			db.DeleteTable("SaleCenterPrice");
		}
	}
