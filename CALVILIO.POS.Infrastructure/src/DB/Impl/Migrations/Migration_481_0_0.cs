/*
 * Adds a SettingsFile table that Pos and Workplace rows can reference through nullable foreign
 * keys. It also adds an EnableTablePayment flag and fills nulls in two Pos columns, making
 * UseCardProcessor NOT NULL. Finding EnableTablePayment marks the migration as applied.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_481_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Workplace", "EnableTablePayment");
        }

        protected override void Up(IDBContext db)
        {
            FixDisplayInPosTable(db);
            CreateSettingsFileTable(db);
            AddEnableTablePaymentToWorkplace(db);
            AddSettingsFilesToPos(db);
            AddSettingsFilesToWorkplace(db);
            AddNotNullUseCardProcessorToPos(db);
        }

        private static void AddNotNullUseCardProcessorToPos(IDBContext db)
        {
            // Nulls are set to 0 first, because SQL Server refuses to alter a column to NOT NULL
            // while any row still holds null.
            db.ExecuteNonQuery("update Pos set UseCardProcessor = 0 where UseCardProcessor is null");
            db.AlterColumnType("Pos", "UseCardProcessor", "bit not null");
        }

        private void FixDisplayInPosTable(IDBContext db)
        {
            // Gives Pos rows of Type '0' a DisplayType of 0 where it was left null.
            db.ExecuteNonQuery("update Pos set DisplayType = 0 where Type = '0' and DisplayType is null");
        }

        private static void AddEnableTablePaymentToWorkplace(IDBContext db)
        {
            // Existing workplaces start with table payment disabled.
            db.AddNotNullColumn("Workplace", "EnableTablePayment", "bit", false);
        }

        private void CreateSettingsFileTable(IDBContext db)
        {
            // The unique key is on the pair, so the same Name can exist once per Type.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[SettingsFile](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[Type] [int] NOT NULL,
	[Content] [text] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
),
UNIQUE NONCLUSTERED 
(
	[Name] ASC,
	[Type] ASC
))");
        }

        private void AddSettingsFilesToPos(IDBContext db)
        {
            // The columns are nullable, so existing rows reference no settings file. SettingsFile
            // must exist before these foreign keys are added, which is why CreateSettingsFileTable
            // runs earlier in Up.
            db.AddNullColumn("Pos", "CashControlSettingsFileId", "int");
            db.AddForeignKey("FK_Pos_CashControlSettingsFileId_SettingsFile", "Pos", "CashControlSettingsFileId", "SettingsFile");

            db.AddNullColumn("Pos", "CardProcessorSettingsFileId", "int");
            db.AddForeignKey("FK_Pos_CardProcessorSettingsFileId_SettingsFile", "Pos", "CardProcessorSettingsFileId", "SettingsFile");
        }

        private void AddSettingsFilesToWorkplace(IDBContext db)
        {
            db.AddNullColumn("Workplace", "TablePaymentSettingsFileId", "int");
            db.AddForeignKey("FK_Workplace_TablePaymentSettingsFileId_SettingsFile", "Workplace", "TablePaymentSettingsFileId", "SettingsFile");
        }
    }
}
