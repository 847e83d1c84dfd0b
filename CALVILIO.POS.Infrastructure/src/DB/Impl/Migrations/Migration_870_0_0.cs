/*
 * Extends the schema for automatic product lots, restricted availability reset, sale format
 * priority and MyAgora accounts, then fills the MyAgora accounts from the server settings file. Up
 * runs its steps in a fixed order: columns and tables come first, and the data steps then use
 * them. The nested ServerSettings and MyAgoraUser classes are only targets for reading that file
 * through XmlSerializer. Accounts are seeded only on a server installation with the MyAgora module
 * enabled.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_870_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The migration counts as applied once Product has GenerateAutomaticLot, the first
            // column Up adds.
            return db.ExistsColumn("Product", "GenerateAutomaticLot");
        }

        /// <summary>
        /// The order matters: the availability copy needs the ResetAvailabilityQuantity column
        /// added just before it, and SetMyAgoraConfiguration inserts into tables that
        /// AddMyAgoraConfiguration creates.
        /// </summary>
        protected override void Up(IDBContext db)
        {
            AddGenerateAutomaticLotToProduct(db);
            AddLotProperties(db);
            AddResetAvailabilityQuantityToProduct(db);
            SetResetAvailabilityByHasRestrictedAvailability(db);
            AddSaleFormatPriority(db);
            AddMyAgoraConfiguration(db);
            SetMyAgoraConfiguration(db);
        }

        private void SetMyAgoraConfiguration(IDBContext db)
        {
            // The settings file is read before the installation check, so every installation reads
            // it; File.ReadAllText throws if the file is missing.
            ServerSettings serverSettings = LoadServerSettings();

            // On other installations the MyAgora tables stay empty and the new Workplace flags
            // stay NULL.
            if (serverSettings.InstallationType == InstallationType.Server && serverSettings.EnableMyAgoraModule)
            {
                // The cast throws if there is no live workplace, because ExecuteScalar then
                // returns null.
                int firstWorkplaceId = (int)db.ExecuteScalar("SELECT TOP 1 Id FROM Workplace WHERE DeletionDate IS NULL");

                // Values are inlined into SQL, so single quotes are doubled. A duplicate email,
                // including one repeated among the additional users, breaks UQ_Email and stops the
                // migration.
                db.ExecuteNonQuery($"INSERT INTO MyAgoraAccount (Email, Password) VALUES ('{EscapeSqlString(serverSettings.MyAgoraUser)}', '{EscapeSqlString(serverSettings.MyAgoraPassword)}')");

                // Nothing is added if AdditionalMyAgoraUsers is null.
                (serverSettings.AdditionalMyAgoraUsers ?? new MyAgoraUser[0]).Each(myAgoraUser =>
                {
                    db.ExecuteNonQuery($"INSERT INTO MyAgoraAccount (Email, Password) VALUES ('{EscapeSqlString(myAgoraUser.Email)}', '{EscapeSqlString(myAgoraUser.Password)}')");
                });

                // Every account in the table is linked to the first live workplace, which is
                // correct only because the table was created empty in this same run.
                db.ExecuteNonQuery($@"INSERT INTO WorkplaceMyAgoraAccount (WorkplaceId, MyAgoraAccountId) 
SELECT {firstWorkplaceId} AS WorkplaceId, Id AS MyAgoraAccountId
FROM MyAgoraAccount
");

                // The settings are plain bools, so "!= false" simply maps true to 1 and false to
                // 0.
                db.ExecuteNonQuery($@"UPDATE WORKPLACE SET 
MyAgoraEnabled = {(serverSettings.EnableMyAgoraModule != false ? 1 : 0)}, 
MyAgoraSendPosCloseOut = {(serverSettings.MyAgoraEnableSendPosCloseOut != false ? 1 : 0)}, 
MyAgoraSendSystemCloseOut = {(serverSettings.MyAgoraEnableSendSystemCloseOut != false ? 1 : 0)},
MyAgoraSendTicketPreview = {(serverSettings.MyAgoraEnableSendTicketPreview != false ? 1 : 0)}
WHERE Id = {firstWorkplaceId}
");
            }
        }

        private static string EscapeSqlString(string value)
        {
            // A null value stays null, and string interpolation turns it into an empty string, so
            // a missing email or password is stored as '' rather than NULL.
            return value?.Replace("'", "''");
        }

        private void AddMyAgoraConfiguration(IDBContext db)
        {
            // The flags are nullable because only the first live workplace gets values, in
            // SetMyAgoraConfiguration; every other workplace keeps NULL.
            db.AddNullColumn("Workplace", "MyAgoraEnabled", "bit");
            db.AddNullColumn("Workplace", "MyAgoraSendPosCloseOut", "bit");
            db.AddNullColumn("Workplace", "MyAgoraSendSystemCloseOut", "bit");
            db.AddNullColumn("Workplace", "MyAgoraSendTicketPreview", "bit");

            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[MyAgoraAccount](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Email] [nvarchar](120) NOT NULL,
	[Password] [nvarchar](120) NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
),
 CONSTRAINT [UQ_Email] UNIQUE NONCLUSTERED 
(
	[Email] ASC
))
");

            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[WorkplaceMyAgoraAccount](
	[WorkplaceId] [int] NOT NULL,
	[MyAgoraAccountId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[WorkplaceId] ASC,
	[MyAgoraAccountId] ASC
))
");

            // The link table may then hold only existing workplace and account ids, so the seeding
            // insert that links every account to firstWorkplaceId must use a real workplace.
            db.AddForeignKey("FK_WorkplaceMyAgoraAccount_WorkplaceId_Workplace", "WorkplaceMyAgoraAccount", "WorkplaceId", "Workplace");
            db.AddForeignKey("FK_WorkplaceMyAgoraAccount_MyAgoraAccountId_MyAgoraAccount", "WorkplaceMyAgoraAccount", "MyAgoraAccountId", "MyAgoraAccount");
        }

        private void AddGenerateAutomaticLotToProduct(IDBContext db)
        {
            db.AddNullColumn("Product", "GenerateAutomaticLot", "bit");
            db.AddNullColumn("Product", "AutomaticLotExpirationInDays", "int");
        }

        private void AddLotProperties(IDBContext db)
        {
            // Existing lots get IsAutomatic false, and CreationDate stays NULL for them.
            db.AddNotNullColumn("Lot", "IsAutomatic", "bit", false);
            db.AddNullColumn("Lot", "CreationDate", "DateTime");
        }

        private void AddResetAvailabilityQuantityToProduct(IDBContext db)
        {
            // Defaults to 1 and is then overwritten from HasRestrictedAvailability in the next
            // step.
            db.AddNotNullColumn("Product", "ResetAvailabilityQuantity", "bit", "1");
        }

        private void SetResetAvailabilityByHasRestrictedAvailability(IDBContext db)
        {
            // There is no WHERE clause, so every product's ResetAvailabilityQuantity is replaced
            // by its HasRestrictedAvailability value. For example, a product with
            // HasRestrictedAvailability 0 goes from the default 1 to 0.
            db.ExecuteNonQuery(@"
UPDATE 
	[Product] 
SET 
	[ResetAvailabilityQuantity] = [HasRestrictedAvailability]");
        }

        /// <summary>
        /// Holds only the subset of server settings file fields that this migration reads.
        /// </summary>
        public class ServerSettings
        {
            public CALVILIO.POS.Common.InstallationType InstallationType { get; set; }

            public bool EnableMyAgoraModule { get; set; }
            public bool MyAgoraEnableSendPosCloseOut { get; set; }
            public bool MyAgoraEnableSendSystemCloseOut { get; set; }
            public bool MyAgoraEnableSendTicketPreview { get; set; }
            public string MyAgoraUser { get; set; }
            public string MyAgoraPassword { get; set; }
            public MyAgoraUser[] AdditionalMyAgoraUsers { get; set; }
        }

        public class MyAgoraUser
        {
            public string Email { get; set; }
            public string Password { get; set; }
        }

        private ServerSettings LoadServerSettings()
        {
            // The file is read and parsed again on each call. Only SetMyAgoraConfiguration calls
            // this method.
            return XmlSerializer<ServerSettings>.Deserialize(global::System.IO.File.ReadAllText(ServerSettingsStore.DefaultSettingsFile));
        }

        private void AddSaleFormatPriority(IDBContext db)
        {
            // Existing sale formats all start with priority 0.
            db.AddNotNullColumn("SaleFormat", "Priority", "int", 0);
        }
    }
}
