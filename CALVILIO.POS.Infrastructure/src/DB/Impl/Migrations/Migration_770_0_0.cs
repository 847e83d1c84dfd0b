/*
 * Adds print-template, digital-menu, product shelf-info and user card-number columns, a
 * CategoryDataSheet table and a TicketLine index. ShowFreeLinesText on PrintTemplate marks the
 * migration as applied. The user step also installs a trigger that rejects card numbers already
 * held by another active user in either card column.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_770_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("PrintTemplate", "ShowFreeLinesText");
        }

        protected override void Up(IDBContext db)
        {
            AddShowFreeLinesTextToPrintTemplate(db);
            AddShowDocumentLocationToPrintTemplate(db);
            AddCategoryDataSheetTable(db);
            AddISOCodeToDigitalMenu(db);
			AddShelfPriceInfoToProduct(db);
            AddTicketLineSaleFormatSizeColorIndex(db);
            AddAdditionalCardNumberToUser(db);
        }

        private void AddAdditionalCardNumberToUser(IDBContext db)
        {
            // Existing users get '' in CardNumber2.
            db.AddNotNullColumn("User", "CardNumber2", "nvarchar(50)", "");

            // Converts NULL card numbers to '', which the trigger below treats as having no card.
            db.ExecuteNonQuery("update [User] set CardNumber = '' where CardNumber is null");

            db.AlterColumnType("User", "CardNumber2", "nvarchar(50) not null");

            // After an insert or update, the trigger compares each new row's CardNumber against
            // both card columns of every other user (different Id) whose DeletionDate is null,
            // skipping ''. It then repeats the check for CardNumber2. For example, saving card
            // "A1" on user 5 while user 2 holds "A1" as CardNumber2 raises a severity 16 error
            // naming "A1". A row whose two columns match each other is not flagged.
            db.ExecuteNonQuery(@"create trigger [dbo].[trg_unique_cardNumbers] on [dbo].[User] for insert, update as

					set nocount on

					declare @duplicated as nvarchar(500)
					declare @msg as nvarchar(500)
					
					set @duplicated = (
						select top 1 i.CardNumber
						from
							inserted i
							inner join [User] u on (i.CardNumber = u.CardNumber or i.CardNumber = u.CardNumber2)
						where
							u.DeletionDate is null and
							i.Id <> u.Id and
							i.CardNumber <> ''
					)

					if @duplicated is not null
					begin
						
						set @msg ='Se ha intentado insertar o actualizar un usuario con una tarjeta repetida: ' + @duplicated
						raiserror(@msg, 16, 1)
					end	
					
					set @duplicated = (
						select top 1 i.CardNumber2
						from
							inserted i
							inner join [User] u on (i.CardNumber2 = u.CardNumber or i.CardNumber2 = u.CardNumber2)
						where
							u.DeletionDate is null and
							i.Id <> u.Id and
							i.CardNumber2 <> '' 
					)

					if @duplicated is not null
					begin
						set @msg ='Se ha intentado insertar o actualizar un usuario con una tarjeta repetida: ' + @duplicated
						raiserror(@msg, 16, 1)
					end");
        }

        private void AddShowFreeLinesTextToPrintTemplate(IDBContext db)
        {
            // Existing templates get ''.
            db.AddNotNullColumn("PrintTemplate", "ShowFreeLinesText", "nvarchar(8)", "");
        }

        private void AddShowDocumentLocationToPrintTemplate(IDBContext db)
        {
            // Existing templates get true.
            db.AddNotNullColumn("PrintTemplate", "ShowDocumentLocation", "bit", true);
        }
        
        private void AddISOCodeToDigitalMenu(IDBContext db)
        {
            // Allows a three-character code, with '' for existing menus.
            db.AddNotNullColumn("DigitalMenu", "ISOCode", "nvarchar(3)", "");
        }
        
        private void AddCategoryDataSheetTable(IDBContext db)
        {
            // Each data sheet requires an ImageId and a CategoryId, and the CategoryId is tied to
            // Category by the foreign key below.
            db.ExecuteNonQuery(@"
			CREATE TABLE [dbo].[CategoryDataSheet](
				[Id] [int] IDENTITY(1,1) NOT NULL,
				[DeletionDate] [datetime] NULL,
				[ImageId] [uniqueidentifier] NOT NULL,
				[CategoryId] [int] NOT NULL,
				PRIMARY KEY CLUSTERED ([Id] ASC)
			)");
        
            db.AddForeignKey("FK_CategorySmartMenuDataSheet_CategoryId_Category", "CategoryDataSheet", "CategoryId", "Category");
        }

		private void AddShelfPriceInfoToProduct(IDBContext db)
		{
			// Reference units default to '' and both quantities are nullable, so existing products
			// carry no shelf-price values.
			db.AddNotNullColumn("Product", "ShelfInfoReferenceUnits", "nvarchar(20)", "");
			db.AddNullColumn("Product", "ShelfInfoReferenceQuantity", "decimal(12,3)");
			db.AddNullColumn("Product", "ShelfInfoActualQuantity", "decimal(12,3)");
		}

        private void AddTicketLineSaleFormatSizeColorIndex(IDBContext db)
        {
            // Checked first because the index may already exist. The key order is SaleFormatId,
            // then SizeId, then ColorId, on columns added by Migration_730_0_0.
            if (!db.ExistsIndex("idx_ticketline_saleformatsizecolor"))
            {
                db.CreateIndex("idx_ticketline_saleformatsizecolor", "TicketLine", "SaleFormatId", "SizeId", "ColorId");
            }
        }
    }
}
