/*
 * Adds display flags, an owner machine id, a background color and footer text to DigitalMenu, and
 * creates tables for translated resources and per-item extra info. The ShowAddins column is added
 * first in Up, and its existence is the applied check.
 */
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Licensing.Impl;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_508_0_0: Migration
    {
        /// <summary>
        /// Used only to produce the machine id that becomes the default OwnerMachineId.
        /// </summary>
        readonly IMachineIdGenerator machineIdGenerator = new MachineIdGenerator();
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("DigitalMenu", "ShowAddins");
        }

        protected override void Up(IDBContext db)
        {
            AddShowColumnsToDigitalMenu(db);
            AddMachineIdToDigitalMenu(db);
            AddDigitalMenuResources(db);
            AddBackColorToDigitalMenu(db);
            AddFooterTextToDigitalMenu(db);
            CreateSmartMenuItemExtraInfo(db);
        }

        private void CreateSmartMenuItemExtraInfo(IDBContext db)
        {
            // The unique pair (ItemType, ItemId) allows at most one extra-info row per item. Both
            // columns are nullable.
            db.ExecuteNonQuery(@"
CREATE TABLE [DigitalMenuItemExtraInfo](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](256) NOT NULL,
	[Text] [text] NOT NULL,
	[ItemType] [nvarchar](255) NULL,
	[ItemId] [int] NULL,
PRIMARY KEY ([Id]),
UNIQUE NONCLUSTERED 
(
	[ItemType] ASC,
	[ItemId] ASC
))");
        }

        private void AddDigitalMenuResources(IDBContext db)
        {
            db.ExecuteNonQuery(@"
CREATE TABLE [DigitalMenuResources](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[ReferenceLanguageCode] [nvarchar](100) NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");
            db.ExecuteNonQuery(@"
CREATE TABLE [DigitalMenuResourceItem](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[LanguageCode] [nvarchar](100) NOT NULL,
	[Text] [text] NOT NULL,
	[Translation] [text] NOT NULL,
PRIMARY KEY CLUSTERED ([Id] ASC))
");
            // This is the link table between resource sets and resource items. Its composite key
            // stops an item from being linked twice to the same set.
            db.ExecuteNonQuery(@"

CREATE TABLE [DigitalMenuResourceItems](
	[DigitalMenuResourcesId] [int] NOT NULL,
	[DigitalMenuResourceItemId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[DigitalMenuResourcesId] ASC,
	[DigitalMenuResourceItemId] ASC
))");

            // These keys are added after all three tables exist, since each key references one of
            // them.
            db.AddForeignKey("FK_DigitalMenuResourceItems_DigitalMenuResourcesId_DigitalMenuResources", "DigitalMenuResourceItems",
                "DigitalMenuResourcesId", "DigitalMenuResources");
            db.AddForeignKey("FK_DigitalMenuResourceItems_DigitalMenuResourceItemId_DigitalMenuResourceItem", 
                "DigitalMenuResourceItems", "DigitalMenuResourceItemId", "DigitalMenuResourceItem");
               
        }

        private void AddFooterTextToDigitalMenu(IDBContext db)
        {
            db.AddNotNullColumn("DigitalMenu", "FooterText", "text", string.Empty);
        }

        private void AddBackColorToDigitalMenu(IDBContext db)
        {
            // The rename keeps existing StyleBackColor values under the name Color. A separate
            // BackColor column is then added with 0xFFFFFFFF as its default.
            db.RenameColumn("DigitalMenu", "StyleBackColor", "Color");
            db.AddNotNullColumn("DigitalMenu", "BackColor", "nvarchar(10)", "0xFFFFFFFF");
        }

        private void AddMachineIdToDigitalMenu(IDBContext db)
        {
            // The id is generated once per run, so every existing menu row receives the same
            // value.
            string machineId = machineIdGenerator.Generate();
            db.AddNotNullColumn("DigitalMenu", "OwnerMachineId", "nvarchar(100)", machineId);
        }

        private void AddShowColumnsToDigitalMenu(IDBContext db)
        {
            // Both flags default to true for existing menus.
            db.AddNotNullColumn("DigitalMenu", "ShowAddins", "bit", true);
            db.AddNotNullColumn("DigitalMenu", "ShowAllergens", "bit", true);
        }
    }
}
