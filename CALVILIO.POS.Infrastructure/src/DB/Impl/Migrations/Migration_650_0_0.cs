/*
 * Moves the POS auto-close session setting from minutes to seconds and adds a minimum
 * table-companion amount to sale centers and tickets. It marks direct-payment custom action
 * buttons with an advanced parameter and sets auto-close defaults for POS type 3. It also creates
 * the smart-menu workplace-group tables and adds a delivery payment-method option to order
 * settings. The migration counts as applied once the renamed SecondsToAutoCloseSession column
 * exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_650_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "SecondsToAutoCloseSession");
        }

        protected override void Up(IDBContext db)
        {
            // This runs first, so the 60 seconds written later for type 3 POS rows is not
            // multiplied again.
            ChangeMinutesToSecondsToAutoCloseSession(db);
            AddMinTableCompanionAmountToSaleCenter(db);
            AddMinTableCompanionAmountToTicket(db);
            AddDirectPaymentAdvancedParamToCustomActionButton(db);
            AddAutoCloseSessionConfigurationToWebPos(db);
            AddSmartMenuWorkplaceGroupSettings(db);
            AddAskForPaymentMethodOnDeliveryToTakeOutSettings(db);
        }

        private void AddAskForPaymentMethodOnDeliveryToTakeOutSettings(IDBContext db)
        {
            db.AddNotNullColumn("SmartMenuOrderSettings", "AskForPaymentMethodOnDelivery", "bit", false);
        }

        private void AddSmartMenuWorkplaceGroupSettings(IDBContext db)
        {
            // GroupId and Name are each unique, so two groups cannot share either.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[SmartMenuWorkplaceGroupSettings](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[GroupId] [nvarchar](100) NOT NULL,
	[BaseDigitalMenuId] [nvarchar](100) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
PRIMARY KEY ([Id] ASC),
UNIQUE ([GroupId] ASC),
UNIQUE ([Name] ASC)
)");

            // The primary key covers all four columns, so the same menu may appear for a workplace
            // more than once as long as AdditionalInfo differs. WorkplaceId is stored as text and
            // has no foreign key to Workplace.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[DigitalMenuByWorkplaceSettings](
	[SmartMenuWorkplaceGroupSettingsId] [int] NOT NULL,
	[WorkplaceId] [nvarchar](100) NOT NULL,
	[DigitalMenuId] [nvarchar](100) NOT NULL,
	[AdditionalInfo] [nvarchar](255) NOT NULL,
PRIMARY KEY 
(
	[SmartMenuWorkplaceGroupSettingsId] ASC,
	[WorkplaceId] ASC,
	[DigitalMenuId] ASC,
	[AdditionalInfo] ASC
))
");

            db.AddForeignKey("FK_DigitalMenuByWorkplaceSettings_SmartMenuWorkplaceGroupSettingsId_SmartMenuWorkplaceGroupSettings", "DigitalMenuByWorkplaceSettings", "SmartMenuWorkplaceGroupSettingsId", "SmartMenuWorkplaceGroupSettings");
        }

        private void AddDirectPaymentAdvancedParamToCustomActionButton(IDBContext db)
        {
            // Every command of action type 1 gets the query string appended, which assumes the
            // stored command has no query string yet.
            db.ExecuteNonQuery(@"update CustomActionButton set Command = Command + '?advanced=False' where ActionType = 1");
        }

        private void AddAutoCloseSessionConfigurationToWebPos(IDBContext db)
        {
            // The interpolated {3} becomes the literal 3 in the SQL.
            db.ExecuteNonQuery($"update Pos set EnableAutoCloseSession = 0, SecondsToAutoCloseSession = 60 where [Type] = {3}");
        }

        private void AddMinTableCompanionAmountToTicket(IDBContext db)
        {
            db.AddNotNullColumn("Ticket", "MinTableCompanionAmount", "decimal(12,3)", 0);
        }

        private void AddMinTableCompanionAmountToSaleCenter(IDBContext db)
        {
            db.AddNotNullColumn("SaleCenter", "MinTableCompanionAmount", "decimal(12,3)", 0);
        }

        private void ChangeMinutesToSecondsToAutoCloseSession(IDBContext db)
        {
            // The column is renamed before the values are converted, and the update then
            // multiplies every row by 60, so 5 minutes becomes 300 seconds.
            db.RenameColumn("Pos", "MinutesToAutoCloseSession", "SecondsToAutoCloseSession");
            db.ExecuteNonQuery("update Pos set SecondsToAutoCloseSession = SecondsToAutoCloseSession * 60");
        }
    }
}
