/*
 * Holds three helpers without fields that Up runs in the order cancellations, delivery notes,
 * reservations, each working through SQL on the given IDBContext. Unnumbered tickets with Status 2
 * become Cancellation rows. Tickets with Status 4 become DeliveryNote rows, numbered in the serie
 * that Settings.DeliveryNoteSerieId references. The Reservation table has columns renamed, merged
 * and dropped. Both ticket conversions set the ticket's FrozenDate to the new document's
 * CreationDate. The delivery-note step depends on SeriesMigrator having filled
 * Settings.DeliveryNoteSerieId and Serie.DocumentType first.
 */
using System;
using System.Linq;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public partial class MiniMigration_16_0_0
	{
		class ReservationsMigrator
		{
			/// <summary>
			/// Renames the creation columns to Date, FrozenDate, UserId and PosId, folds the
			/// completion user and POS into them, and then removes the completion columns. The four
			/// foreign keys are dropped first because the columns they cover are renamed or
			/// removed. Two new keys are added on the renamed columns once their final values are
			/// in place.
			/// </summary>
			public void PrepareReservationTable(IDBContext db)
			{
				db.DropConstraint("Reservation", "FK_Reservation_CompletionPosId_Pos".ToFirebirdForeignKey());
				db.DropConstraint("Reservation", "FK_Reservation_CompletionUserId_User".ToFirebirdForeignKey());
				db.DropConstraint("Reservation", "FK_Reservation_CreationUserId_User".ToFirebirdForeignKey());
				db.DropConstraint("Reservation", "FK_Reservation_CreationPosId_Pos".ToFirebirdForeignKey());

				// Date is quoted because it is a reserved word in Firebird SQL; FrozenDate now
				// holds what was the completion date.
				db.RenameColumn("Reservation", "CreationDate", "\"Date\"");
				db.RenameColumn("Reservation", "CompletionDate", "FrozenDate");
				db.RenameColumn("Reservation", "CreationUserId", "UserId");
				db.RenameColumn("Reservation", "CreationPosId", "PosId");
				
				// PrintCount is NOT NULL, so every existing reservation starts with 1.
				db.AddNotNullColumn("Reservation", "PrintCount", "int", 1);

				// A completion user or POS replaces the creator wherever one is set: created by
				// user 3 and completed by user 5 gives UserId 5. This must run before
				// CompletionUserId and CompletionPosId are removed below.
				db.ExecuteNonQuery(@"update Reservation set 
UserId = coalesce(CompletionUserId, UserId), 
PosId = coalesce(CompletionPosId, PosId)	
");

				db.AddForeignKey("FK_Reservation_UserId_User".ToFirebirdForeignKey(), "Reservation", "UserId", "\"User\"");
				db.AddForeignKey("FK_Reservation_PosId_Pos".ToFirebirdForeignKey(), "Reservation", "PosId", "Pos");

				db.RemoveColumn("Reservation", "IsCompleted");
				db.RemoveColumn("Reservation", "CompletionUserId");
				db.RemoveColumn("Reservation", "CompletionPosId");
			}
		}

		class CancellationsMigrator
		{
			/// <summary>
			/// Creates the Cancellation table and its generator, adds one cancellation for each
			/// ticket with Status 2 and no TicketNumber, and then freezes those same tickets.
			/// </summary>
			public void ConvertCancelledOpenTicketsToCancellations(IDBContext db)
			{
				db.ExecuteNonQuery(@"
create table Cancellation (
       Id INTEGER not null,
       CreationDate TIMESTAMP not null,
       BusinessDay TIMESTAMP not null,
       ItemType VARCHAR(255),
       ItemId INTEGER,
       TicketId INTEGER not null,
       UserId INTEGER not null,
       PosId INTEGER not null,
       Reason VARCHAR(255) not null,
       primary key (Id)
    )");
				db.ExecuteNonQuery("create generator sqCancellation");

				db.AddForeignKey("FK_Cancellation_TicketId_Ticket".ToFirebirdForeignKey(), "Cancellation", "TicketId", "Ticket");
				db.AddForeignKey("FK_Cancellation_UserId_User".ToFirebirdForeignKey(), "Cancellation", "UserId", "\"User\"");
				db.AddForeignKey("FK_Cancellation_PosId_Pos".ToFirebirdForeignKey(), "Cancellation", "PosId", "Pos");

				// CreationDate takes CancelDate, otherwise one second after CreationDate,
				// otherwise BusinessDay. PosId comes from a matching type 20001 audit event,
				// otherwise the lowest Pos Id. ItemType is 'T', and ItemId and TicketId both hold
				// the ticket Id. CancelUserId is copied into the NOT NULL UserId column, so each
				// selected ticket needs one.
				db.ExecuteNonQuery(@"
insert into Cancellation
	(Id, BusinessDay, CreationDate, ItemType, ItemId, TicketId, UserId, PosId, Reason)
select 
	(select next value for sqCancellation from rdb$database),
	BusinessDay, coalesce(CancelDate, dateadd(1 second to CreationDate), BusinessDay), 'T', t.Id, t.Id, CancelUserId, 
	coalesce(e.PosId, (select min(id) from Pos)) as PosId, 
	CancelReason
from Ticket t left join AuditEvent e 
	on t.Id = e.TicketId and e.Type = 20001 /* Cancel */
where 
	t.Status = 2 and t.TicketNumber is null
order by 
	t.Id");

				// Uses the same date expression and the same filter as the insert above, so each
				// ticket's FrozenDate equals its Cancellation's CreationDate.
				db.ExecuteNonQuery(
					@"update Ticket set FrozenDate = coalesce(CancelDate, dateadd(1 second to CreationDate), BusinessDay) where Status = 2 and TicketNumber is null");
			}
		}

		class DeliveryNoteMigrator
		{
			/// <summary>
			/// The table must exist before parked tickets are copied into it, and the freeze step
			/// reads each ticket's DeliveryNote row, so the three calls must stay in this order.
			/// </summary>
			public void ConvertParkedTicketsToDeliveryNotes(IDBContext db)
			{
				CreateDeliveryNoteTable(db);
				MoveParkedTicketsToDeliveryNotes(db);
				FreezeParkedTickets(db);
			}

			private void FreezeParkedTickets(IDBContext db)
			{
				// The unique key on DeliveryNote.TicketId keeps the subquery to at most one row
				// per ticket.
				db.ExecuteNonQuery(@"
					update Ticket t 
					set FrozenDate = (select n.CreationDate from DeliveryNote n where n.TicketId = t.Id)
					where t.Status = 4");
			}

			/// <summary>
			/// Copies each Status 4 ticket into a DeliveryNote with consecutive numbers, and then
			/// raises the delivery-note serie's LastNumber to the highest number used.
			/// </summary>
			private void MoveParkedTicketsToDeliveryNotes(IDBContext db)
			{
				// Se crea un generador temporal para tener un número consecutivo para la columna Number
				db.ExecuteNonQuery("create generator sqTemp");
				// Serie is the name of the row that Settings.DeliveryNoteSerieId references, and
				// the column is NOT NULL. Date, user and POS come from the ticket's highest-Id
				// audit event of type 10008; joining only that one event yields one row per
				// ticket, as the unique TicketId key requires. Without such an event, the ticket
				// CreationDate, the lowest User Id and the lowest Pos Id are used. ParkReason
				// becomes Notes, PrintCount starts at 0, FrozenDate stays null, and amounts keep
				// their sign.
				db.ExecuteNonQuery(@"
insert into DeliveryNote (
	Id,
	Serie, 
	Number, 
	TicketId, BusinessDay, CreationDate, FrozenDate,
	UserId,
	PosId,
	Notes, PrintCount,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, CustomerStreet, CustomerCity,
	CustomerZipCode, CustomerRegion,
	Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select
	(select next value for sqDeliveryNote from rdb$database), 
	(select se.Name from Serie se inner join Settings st on se.Id = st.DeliveryNoteSerieId),
	(select next value for sqTemp from rdb$database), 
	t.Id, t.BusinessDay, coalesce(e.""Time"", t.CreationDate), null,
	coalesce(e.UserId, (select min(Id) from ""User"")),
	coalesce(e.PosId, (select min(Id) from Pos)),
	t.ParkReason, 0,
	t.CustomerId, t.CustomerCif, t.CustomerBusinessName, t.CustomerFiscalName,
	t.CustomerDiscountRate, t.ApplySurcharge, t.CustomerStreet, t.CustomerCity,
	t.CustomerZipCode, t.CustomerRegion,
	t.Net, Gross, Tax, Surcharge,
	t.Tax1Net, t.Tax1Gross, t.Tax1Tax, t.Tax1Rate, t.Tax1Surcharge, t.Tax1SurchargeRate,
	t.Tax2Net, t.Tax2Gross, t.Tax2Tax, t.Tax2Rate, t.Tax2Surcharge, t.Tax2SurchargeRate,
	t.Tax3Net, t.Tax3Gross, t.Tax3Tax, t.Tax3Rate, t.Tax3Surcharge, t.Tax3SurchargeRate,
	t.Tax4Net, t.Tax4Gross, t.Tax4Tax, t.Tax4Rate, t.Tax4Surcharge, t.Tax4SurchargeRate,
	t.Tax5Net, t.Tax5Gross, t.Tax5Tax, t.Tax5Rate, t.Tax5Surcharge, t.Tax5SurchargeRate,
	t.Tax6Net, t.Tax6Gross, t.Tax6Tax, t.Tax6Rate, t.Tax6Surcharge, t.Tax6SurchargeRate,
	t.Tax7Net, t.Tax7Gross, t.Tax7Tax, t.Tax7Rate, t.Tax7Surcharge, t.Tax7SurchargeRate,
	t.Tax8Net, t.Tax8Gross, t.Tax8Tax, t.Tax8Rate, t.Tax8Surcharge, t.Tax8SurchargeRate,
	t.Tax9Net, t.Tax9Gross, t.Tax9Tax, t.Tax9Rate, t.Tax9Surcharge, t.Tax9SurchargeRate,
	t.Tax10Net, t.Tax10Gross, t.Tax10Tax, t.Tax10Rate, t.Tax10Surcharge, t.Tax10SurchargeRate
from 
	Ticket t 
	left outer join AuditEvent e on 
		t.Id = e.TicketId and e.Type = 10008 /* DeliveryNote_Create*/
		and e.Id = (select max(id) from AuditEvent where TicketId = t.Id and Type = 10008 /* ticketPark */)	
where
	t.Status = 4
");
				// Sets LastNumber on every serie with DocumentType 2. Numbering starts at 1, so
				// three parked tickets leave it at 3, and with none it becomes 0.
				db.ExecuteNonQuery(@"
update Serie 
set LastNumber = coalesce((select max(Number) from DeliveryNote), 0)
where DocumentType = 2");

				// Dropped so that InvoiceMigrator can create sqTemp again later in Up.
				db.ExecuteNonQuery("drop generator sqTemp");
			}

			/// <summary>
			/// The unique keys allow at most one delivery note per ticket and no repeated number
			/// within a serie; User is quoted in the foreign key because it is a reserved word.
			/// </summary>
			private void CreateDeliveryNoteTable(IDBContext db)
			{
				db.ExecuteNonQuery(@" 
 create table DeliveryNote (
       Id INTEGER not null,
       Serie VARCHAR(10) not null,
       Number INTEGER not null,
       TicketId INTEGER not null,
       BusinessDay TIMESTAMP not null,
       CreationDate TIMESTAMP not null,
       FrozenDate TIMESTAMP,
       UserId INTEGER not null,
       PosId INTEGER not null,
       Notes VARCHAR(512) not null,
       PrintCount INTEGER not null,
       CustomerId INTEGER,
       CustomerCif VARCHAR(120),
       CustomerBusinessName VARCHAR(120),
       CustomerFiscalName VARCHAR(120),
       CustomerDiscountRate DECIMAL(12, 6),
       ApplySurcharge SMALLINT,
       CustomerStreet VARCHAR(120),
       CustomerCity VARCHAR(120),
       CustomerZipCode VARCHAR(120),
       CustomerRegion VARCHAR(120),
       Net DECIMAL(12, 3) not null,
       Gross DECIMAL(12, 3) not null,
       Tax DECIMAL(12, 3) not null,
       Surcharge DECIMAL(12, 3) not null,
       Tax1Net DECIMAL(12, 3) not null,
       Tax1Gross DECIMAL(12, 3) not null,
       Tax1Tax DECIMAL(12, 3) not null,
       Tax1Rate DECIMAL(12, 4) not null,
       Tax1Surcharge DECIMAL(12, 3) not null,
       Tax1SurchargeRate DECIMAL(12, 4) not null,
       Tax2Net DECIMAL(12, 3) not null,
       Tax2Gross DECIMAL(12, 3) not null,
       Tax2Tax DECIMAL(12, 3) not null,
       Tax2Rate DECIMAL(12, 4) not null,
       Tax2Surcharge DECIMAL(12, 3) not null,
       Tax2SurchargeRate DECIMAL(12, 4) not null,
       Tax3Net DECIMAL(12, 3) not null,
       Tax3Gross DECIMAL(12, 3) not null,
       Tax3Tax DECIMAL(12, 3) not null,
       Tax3Rate DECIMAL(12, 4) not null,
       Tax3Surcharge DECIMAL(12, 3) not null,
       Tax3SurchargeRate DECIMAL(12, 4) not null,
       Tax4Net DECIMAL(12, 3) not null,
       Tax4Gross DECIMAL(12, 3) not null,
       Tax4Tax DECIMAL(12, 3) not null,
       Tax4Rate DECIMAL(12, 4) not null,
       Tax4Surcharge DECIMAL(12, 3) not null,
       Tax4SurchargeRate DECIMAL(12, 4) not null,
       Tax5Net DECIMAL(12, 3) not null,
       Tax5Gross DECIMAL(12, 3) not null,
       Tax5Tax DECIMAL(12, 3) not null,
       Tax5Rate DECIMAL(12, 4) not null,
       Tax5Surcharge DECIMAL(12, 3) not null,
       Tax5SurchargeRate DECIMAL(12, 4) not null,
       Tax6Net DECIMAL(12, 3) not null,
       Tax6Gross DECIMAL(12, 3) not null,
       Tax6Tax DECIMAL(12, 3) not null,
       Tax6Rate DECIMAL(12, 4) not null,
       Tax6Surcharge DECIMAL(12, 3) not null,
       Tax6SurchargeRate DECIMAL(12, 4) not null,
       Tax7Net DECIMAL(12, 3) not null,
       Tax7Gross DECIMAL(12, 3) not null,
       Tax7Tax DECIMAL(12, 3) not null,
       Tax7Rate DECIMAL(12, 4) not null,
       Tax7Surcharge DECIMAL(12, 3) not null,
       Tax7SurchargeRate DECIMAL(12, 4) not null,
       Tax8Net DECIMAL(12, 3) not null,
       Tax8Gross DECIMAL(12, 3) not null,
       Tax8Tax DECIMAL(12, 3) not null,
       Tax8Rate DECIMAL(12, 4) not null,
       Tax8Surcharge DECIMAL(12, 3) not null,
       Tax8SurchargeRate DECIMAL(12, 4) not null,
       Tax9Net DECIMAL(12, 3) not null,
       Tax9Gross DECIMAL(12, 3) not null,
       Tax9Tax DECIMAL(12, 3) not null,
       Tax9Rate DECIMAL(12, 4) not null,
       Tax9Surcharge DECIMAL(12, 3) not null,
       Tax9SurchargeRate DECIMAL(12, 4) not null,
       Tax10Net DECIMAL(12, 3) not null,
       Tax10Gross DECIMAL(12, 3) not null,
       Tax10Tax DECIMAL(12, 3) not null,
       Tax10Rate DECIMAL(12, 4) not null,
       Tax10Surcharge DECIMAL(12, 3) not null,
       Tax10SurchargeRate DECIMAL(12, 4) not null,
       primary key (Id),
      unique (Serie, Number),
      unique (TicketId)
    )");
				db.ExecuteNonQuery("create generator sqDeliveryNote");

				db.AddForeignKey("FK_DeliveryNote_TicketId_Ticket".ToFirebirdForeignKey(), "DeliveryNote", "TicketId", "Ticket");
				db.AddForeignKey("FK_DeliveryNote_UserId_User".ToFirebirdForeignKey(), "DeliveryNote", "UserId", "\"User\"");
				db.AddForeignKey("FK_DeliveryNote_PosId_Pos".ToFirebirdForeignKey(), "DeliveryNote", "PosId", "Pos");
			}
		}
	}
}
