/*
 * Schema and data migration: Up runs a fixed series of steps that add columns and link tables,
 * move supplier contact data into its own table, and rework display profiles and the Pos rows of
 * Type '0' and '3'. HasBeenApplied checks only the GenerateLoss column added by the fifth step, so
 * that column's presence marks the whole migration as done. The display profile steps share state
 * only through the database. Web copies of Type '0' profiles are named "{id}-{name} [TPV WEB]",
 * and a later step finds them by that name. Several steps select Pos rows by Type before
 * ConvertWebPosToPos rewrites it, so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_680_0_0 : Migration
    {
        /// <summary>
        /// Loaded only in CreateWebDisplayProfilesFromPCProfiles. When the installation type is
        /// POS, no web copies of profiles are created.
        /// </summary>
        readonly IObjectPersister<ServerSettings> settingsStore = new ServerSettingsStore();

        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("LineCancellationReason", "GenerateLoss");
        }

        protected override void Up(IDBContext db)
        {
            // Runs first, so it touches only Type '3' profiles that existed before this migration.
            // Copies made later in ConvertPCAndWebPosToPos get their quick actions from
            // CreateWebDisplayProfilesFromPCProfiles instead.
            AddSelectSaleLocationToQuickActionsOfWebPos(db);
            AllowCouponSettingsWithoutGeneratedBySaleFormat(db);
            ConvertPCAndWebPosToPos(db);
            AddLocationButtonAmountModeToSaleCenter(db);
            AddGenerateLossToCancellationReason(db);
            AddIncludeTipInBalanceToPaymentMethod(db);
            AddTagsToWebAdmin(db);
            UpdateContactPersonToSupplier(db);
            AddSaleCentersToCategory(db);
        }

        private void AddSaleCentersToCategory(IDBContext db)
        {
            // Link table with a composite key, so each category and sale center pair can appear
            // once. No foreign keys are added for it here.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[CategorySaleCenters](
	[CategoryId] [int] NOT NULL,
	[SaleCenterId] [int] NOT NULL,
PRIMARY KEY ([CategoryId] ASC, [SaleCenterId] ASC))
");
            // Existing categories receive true while CategorySaleCenters starts empty.
            db.AddNotNullColumn("Category", "ValidForAllSaleCenters", "bit", true);
        }

        /// <summary>
        /// Order matters: the table is created first, the data is copied, warehouses are linked,
        /// and only then is the Supplier column dropped, so nothing reads it after removal.
        /// </summary>
        private void UpdateContactPersonToSupplier(IDBContext db)
        {
            AddContactPersonTable(db);
            InsertContactPerson(db);
            AddContactPersonWarehouse(db);
            RemoveContactPersonColumnFromSupplier(db);
        }

        private void AddContactPersonWarehouse(IDBContext db)
        {
            // Created after ContactPerson because the foreign key below refers to that table. The
            // key allows each contact person and warehouse pair once.
            db.ExecuteNonQuery(@"
CREATE TABLE[dbo].[ContactPersonWarehouse]
(
	[ContactPersonId][int] NOT NULL,
	[WarehouseId] [int] NOT NULL,
	PRIMARY KEY CLUSTERED ([ContactPersonId] ASC, [WarehouseId] ASC)
)");
            
            db.AddForeignKey("FK_ContactPersonWarehouse_ContactPersonId_ContactPerson", "ContactPersonWarehouse", "ContactPersonId", "ContactPerson");

        }

        private void RemoveContactPersonColumnFromSupplier(IDBContext db)
        {
            db.RemoveColumn("Supplier", "ContactPerson");
        }

        private void InsertContactPerson(IDBContext db)
        {
            var contactPersons = new List<(string name, string email, string phone, string street, string city,
                    string region, string zipcode, int supplierId)>();

            // The filter skips both empty and NULL names, since NULL <> '' is not true in SQL. All
            // rows are collected into the list before any insert runs, so no command is issued
            // while the reader is being consumed.
            db.ExecuteReader("SELECT ContactPerson, Email, Telephone, Street, City, Region, ZipCode, Id FROM Supplier WHERE ContactPerson <> ''", reader =>
            {
                // Convert.ToString turns a DBNull into an empty string, which fits the NOT NULL
                // text columns of ContactPerson.
                contactPersons.Add((Convert.ToString(reader[0]),
                        Convert.ToString(reader[1]),
                        Convert.ToString(reader[2]),
                        Convert.ToString(reader[3]),
                        Convert.ToString(reader[4]),
                        Convert.ToString(reader[5]),
                        Convert.ToString(reader[6]),
                        Convert.ToInt32(reader[7])
                        ));
            });

            contactPersons.Each(cp =>
            {
                // Inserts one contact person per qualifying supplier, with ContactPersonIndex 0.
                // The supplier id comes straight from Supplier, so the
                // FK_ContactPerson_SupplierId_Supplier key is satisfied.
                db.WithCommand(@"INSERT INTO ContactPerson (Name, Telephone, Email, Street, City, Region, ZipCode, SupplierId, ContactPersonIndex) VALUES
(@name, @phone, @email, @street, @city, @region, @zipCode, @supplierId, 0)",
                    cmd =>
                    {
                        db.AddParameterWithValue(cmd, "name", cp.name);
                        db.AddParameterWithValue(cmd, "phone", cp.phone);
                        db.AddParameterWithValue(cmd, "email", cp.email);
                        db.AddParameterWithValue(cmd, "street", cp.street);
                        db.AddParameterWithValue(cmd, "city", cp.city);
                        db.AddParameterWithValue(cmd, "region", cp.region);
                        db.AddParameterWithValue(cmd, "zipCode", cp.zipcode);
                        db.AddParameterWithValue(cmd, "supplierId", cp.supplierId);
                        cmd.ExecuteNonQuery();
                    });
            });
        }

        private void AddContactPersonTable(IDBContext db)
        {
            // Text columns are NOT NULL, while SupplierId and ContactPersonIndex may be NULL.
            // SupplierId is tied to Supplier by the key added below.
            db.ExecuteNonQuery(@"
CREATE TABLE [ContactPerson](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](100) NOT NULL,
	[Telephone] [nvarchar](100) NOT NULL,
	[Email] [nvarchar](100) NOT NULL,
	[Street] [nvarchar](100) NOT NULL,
	[City] [nvarchar](100) NOT NULL,
	[Region] [nvarchar](100) NOT NULL,
	[ZipCode] [nvarchar](100) NOT NULL,
	[SupplierId] [int] NULL,
	[ContactPersonIndex] [int] NULL
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");

            db.AddForeignKey("FK_ContactPerson_SupplierId_Supplier", "ContactPerson", "SupplierId", "Supplier");

        }

        private void AddIncludeTipInBalanceToPaymentMethod(IDBContext db)
        {
            db.AddNotNullColumn("PaymentMethod", "IncludeTipInBalance", "bit", false);
        }
        
        private void AddTagsToWebAdmin(IDBContext db)
        {
            // Each name yields one table; for example, Menus gives WebAdminMenusCategoryTags. Each
            // table is keyed on WebAdmin id and tag, so a tag appears once per WebAdmin row, and
            // is tied to WebAdmin by a foreign key.
            var configTypes = new [] { "PredefinedNotes", "Menus", "Restocks", "InventoryCounts", "Reports" };

            foreach (var configType in configTypes)
            {
                db.ExecuteNonQuery($@"
create table WebAdmin{configType}CategoryTags(
	WebAdminId int NOT NULL,
	Tag nvarchar(120) NOT NULL,
	primary key (WebAdminId, Tag)
)");
                db.AddForeignKey($"FK_WebAdmin{configType}CategoryTags_WebAdminId_WebAdmin", $"WebAdmin{configType}CategoryTags", "WebAdminId", "WebAdmin");
            }
            
        }

        private void AddGenerateLossToCancellationReason(IDBContext db)
        {
            db.AddNotNullColumn("LineCancellationReason", "GenerateLoss", "bit", false);
        }

        private void AddLocationButtonAmountModeToSaleCenter(IDBContext db)
        {
            db.AddNotNullColumn("SaleCenter", "LocationButtonAmountMode", "int", 0);
        }

        /// <summary>
        /// The first three steps select Pos rows by Type '0' or '3', which ConvertWebPosToPos
        /// collapses to '0' at the end. AddDesktopProfilesToPC also looks up the web copies that
        /// CreateWebDisplayProfilesFromPCProfiles makes, so it must run after it.
        /// </summary>
        private void ConvertPCAndWebPosToPos(IDBContext db)
        {
            AddLegacyPosTypeColumn(db);
            CreateWebDisplayProfilesFromPCProfiles(db);
            AddDesktopProfilesToPos(db);
            ConvertWebPosToPos(db);
            
        }

        private void AddLegacyPosTypeColumn(IDBContext db)
        {
            db.AddNullColumn("Pos", "LegacyPosType", "nvarchar(5)");

            // Saves the pre-conversion Type for rows of Type '0' and '3' so it is still readable
            // after ConvertWebPosToPos. Rows of other types keep NULL.
            db.ExecuteNonQuery("update Pos set LegacyPosType = Type where Type in ('0', '3')");
        }

        private void ConvertWebPosToPos(IDBContext db)
        {
            // Rows of Type '3' become Type '0' and also get SearchMode 1. After this, the two
            // kinds are told apart only by LegacyPosType.
            db.ExecuteNonQuery("update Pos set Type = '0', SearchMode = 1 where Type = '3'");
        }

        private void AddDesktopProfilesToPos(IDBContext db)
        {
            AddDesktopProfilesToPC(db);
            AddDesktopProfilesToWebPos(db);
            
        }

        private void AddDesktopProfilesToPC(IDBContext db)
        {
            db.AddNullColumn("Pos", "DesktopActionDisplayProfileId", "int");
            // The format produces Type = 0, so each Type '0' Pos saves its current profile as its
            // desktop profile before ActionDisplayProfileId is repointed below.
            db.ExecuteNonQuery("update Pos set DesktopActionDisplayProfileId = ActionDisplayProfileId where Type = {0}".F(0.ToString()));

            var pcProfiles = new List<(int id, string name, DateTime? deletionDate)>();
            
            // Deleted profiles are read too, so a Pos pointing at a deleted profile is repointed
            // at that profile's deleted web copy.
            db.ExecuteReader("SELECT Id, Name, DeletionDate FROM DisplayProfile WHERE [Type] = '0'", reader =>
            {
	            pcProfiles.Add((
                    Convert.ToInt32(reader[0]), 
                    Convert.ToString(reader[1]),
                    reader.IsDBNull(2) ? null : Convert.ToDateTime(reader[2])
                    ));
            });
            
            // Every Pos whose desktop profile is this old profile gets the matching web copy as
            // its action profile.
            pcProfiles.Each(oldProfile =>
            {
                // The copy is found by the name CreateWebDisplayProfilesFromPCProfiles gives it;
                // for example, profile 7 named Bar becomes "7-Bar [TPV WEB]". coalesce maps a NULL
                // deletion date on both sides to -1, so NULL matches NULL, which a plain = would
                // not do. If no row matches, the subquery yields NULL and ActionDisplayProfileId
                // becomes NULL.
                db.WithCommand(@"
update Pos set ActionDisplayProfileId = (select Id from DisplayProfile where Name = @name and coalesce(DeletionDate, -1) = coalesce(@deletionDate, -1)) 
where DesktopActionDisplayProfileId = @displayProfileId", 
                    cmd =>
                    {
                        db.AddParameterWithValue(cmd, "@name", $"{oldProfile.id}-{oldProfile.name} [TPV WEB]");
                        db.AddParameterWithValue(cmd, "@displayProfileId", oldProfile.id);
                        db.AddParameterWithValue(cmd, "@deletionDate", (object)oldProfile.deletionDate ?? DBNull.Value);
                        cmd.ExecuteNonQuery();
                    });
            });
            
            
            // Added after the column is filled, so the key is checked against the copied profile
            // ids.
            db.AddForeignKey("FK_Pos_DesktopActionDisplayProfileId_DisplayProfile", "Pos", "DesktopActionDisplayProfileId", "DisplayProfile");
            
        }

        private void AddDesktopProfilesToWebPos(IDBContext db)
        {
            // Takes one undeleted Type 0 profile. If there is none, a default profile is built and
            // its id is used instead.
            var defaultPCProfileId = db.ExecuteScalar("select top 1 Id from DisplayProfile where [Type] = 0 And DeletionDate is null");

            // ExecuteScalar gives null when no row comes back, or DBNull for a NULL value. Either
            // case leads to a new default profile.
            if(defaultPCProfileId == DBNull.Value || defaultPCProfileId == null)
            {
                defaultPCProfileId = CreateDefaultPCProfile(db);
            }
            
            // Only Pos rows still of Type '3' are updated, which is why this runs before
            // ConvertWebPosToPos.
            db.ExecuteNonQuery($"update Pos set DesktopActionDisplayProfileId = {defaultPCProfileId} where Type = '3' ");
            
        }

        private int CreateDefaultPCProfile(IDBContext db)
        {
            // The insert and SCOPE_IDENTITY run in one batch, so the scalar is the identity of
            // this new row. Convert.ToInt32 turns the returned decimal into an int.
            int displayProfileId = Convert.ToInt32(db.ExecuteScalar(@"
insert into DisplayProfile (Type, Name, ValueButtonSize, NumberOfProductGroupRows, PagerMode, MainViewActionButtonColumns, MainViewActionButtonRows, SelectSaleLocationViewActionButtonColumns, SelectSaleLocationViewActionButtonRows)
values ('0', 'Básico - [PC]', 1, 3, 0, 0, 0, 0, 0);  select SCOPE_IDENTITY()"
                ));
            
            // Six common actions fill positions 0 to 5. The same new profile id fills every {0} in
            // the statement.
            db.ExecuteNonQuery(@"insert into DisplayProfileCommonAction  (DisplayProfileId, ActionButtonId, Position)
select {0}, 'AC1F78D0-76D5-47AF-9192-D4691EBFB944', 0 union
select {0}, 'F074F325-4522-4C93-95EA-316F09724CEB', 1 union
select {0}, '8B31410E-DC74-4253-A362-F90998EAD22C', 2 union
select {0}, '6BD07A93-79F9-4D78-A82B-1A6009543E79', 3 union
select {0}, '7A96A1ED-2331-4D22-942C-1BD083B6816D', 4 union
select {0}, 'E23C572D-E8CD-40AF-8B17-FAA492B11C87', 5".F(displayProfileId));

            // Forty-four other actions fill positions 0 to 43, which is the range
            // CreateWebDisplayProfilesFromPCProfiles splits into four groups of eleven. Some
            // button ids repeat at several positions.
            db.ExecuteNonQuery(@"insert into DisplayProfileOtherAction (DisplayProfileId, ActionButtonId, Position)
select {0}, '2F7AE16D-12D0-4A39-8896-F6EC6F8D2564', 0 union
select {0}, '7EA2E353-67FA-481A-AEB3-1B702B3305A1', 1 union
select {0}, '15DA7AA2-0B58-4E71-95D1-3473DF7DD7C0', 2 union
select {0}, '6CF7246B-257C-445F-9FB2-17FBE916DDEA', 3 union
select {0}, '40B42EB9-FDA8-4A01-BBA0-87CD8649D877', 4 union
select {0}, '345E638C-0587-40A4-8183-FC396F52BA66', 5 union
select {0}, 'D85F0DDC-8192-46BC-A71E-FACEC6BBD641', 6 union
select {0}, '4C9F8A93-76D2-4330-8E4C-7696FB8260C3', 7 union
select {0}, '1F5528BB-250B-4BDB-93E5-0A9F5F3DD6C9', 8 union
select {0}, '65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2', 9 union
select {0}, 'A7131F37-D9DD-4B29-BA1C-872F13CC6707', 10 union
select {0}, '39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF', 11 union
select {0}, '4E6EB96B-FA1E-460F-8D98-4CF6E9F1B73F', 12 union
select {0}, 'EC8B52B8-28B9-4220-AB20-541BDA2E3F67', 13 union
select {0}, '317AB574-FDD6-4A3C-B05F-2FF524A0DD97', 14 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 15 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 16 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 17 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 18 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 19 union
select {0}, '4D8FA874-4EBB-4FE7-9C5C-54FEAC2CF114', 20 union
select {0}, 'B8DC9BCA-4CEB-464F-B88B-7FB877937819', 21 union
select {0}, '46AFB238-6736-42ED-BF62-C48755AA364F', 22 union
select {0}, '109D1A70-2C7A-45C3-8124-CC3DE67DA464', 23 union
select {0}, '5F3E22CB-2B4E-46E6-BF05-168437E35183', 24 union
select {0}, '97CAA18E-85F9-4297-987A-3A9C2C787F81', 25 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 26 union
select {0}, 'CCF23FB9-2615-4B49-8CE0-B2ED6C98325C', 27 union
select {0}, 'F0CF3005-4F3E-4B4D-9EB7-32B4DCE1A0D2', 28 union
select {0}, '3BE28070-2151-4BE5-802E-BE23F849BC3D', 29 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 30 union
select {0}, '1ED093E4-4EB7-4F28-8470-A071EB69F37C', 31 union
select {0}, '86DB8AA7-451E-4DF8-90E1-BBDA92F0324E', 32 union
select {0}, '1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8', 33 union
select {0}, '37760ED5-D867-4B34-AC4B-655C27D9191B', 34 union
select {0}, 'FF2C06C1-6219-4455-872A-3D0AF324D84E', 35 union
select {0}, '0613E5B0-B628-45D3-8EF4-54D214388CD9', 36 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 37 union
select {0}, 'C707EF14-BB93-46DC-9163-701494C156E1', 38 union
select {0}, '9EA742D8-3F03-4FE1-A130-FCA1AAA4F026', 39 union
select {0}, '3208E642-C860-4241-8F84-08CABB99C3E2', 40 union
select {0}, 'ACA17932-E0EF-4313-A193-A186B8381BB3', 41 union
select {0}, 'D6B8D2B1-8B67-4540-9BFD-F053380CCA0F', 42 union
select {0}, '63F310FF-7719-4FC1-93D3-DB06449C88B6', 43".F(displayProfileId));

            // Four quick actions fill positions 0 to 3.
            db.ExecuteNonQuery(@"insert into DisplayProfileQuickAction (DisplayProfileId, ActionButtonId, Position)
select {0},	'0DCAE505-3BD6-4E6B-BB75-CA74D4CBF05F',	0 union
select {0},	'95A54825-0BCB-45A3-969E-4AA2F9EDD103',	1 union
select {0},	'4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1',	2 union
select {0},	'70CA4472-2B93-4152-8A51-0E7855B7460B',	3".F(displayProfileId));
            
            // Thirty select-location actions fill positions 0 to 29, with some button ids
            // repeated.
            db.ExecuteNonQuery(@"insert into DisplayProfileSelectLocationAction (DisplayProfileId, ActionButtonId, Position)
select {0},	'2F7AE16D-12D0-4A39-8896-F6EC6F8D2564',	0 union
select {0},	'8B31410E-DC74-4253-A362-F90998EAD22C',	1 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	2 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	3 union
select {0},	'65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2',	4 union
select {0},	'A7131F37-D9DD-4B29-BA1C-872F13CC6707',	5 union
select {0},	'7EA2E353-67FA-481A-AEB3-1B702B3305A1',	6 union
select {0},	'15DA7AA2-0B58-4E71-95D1-3473DF7DD7C0',	7 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	8 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	9 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	10 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	11 union
select {0},	'243506DB-BAEA-447D-A8A7-69B59159940C',	12 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	13 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	14 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	15 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	16 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	17 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	18 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	19 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	20 union
select {0},	'4D8FA874-4EBB-4FE7-9C5C-54FEAC2CF114',	21 union
select {0},	'B8DC9BCA-4CEB-464F-B88B-7FB877937819',	22 union
select {0},	'AC1F78D0-76D5-47AF-9192-D4691EBFB944',	23 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	24 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	25 union
select {0},	'ACA17932-E0EF-4313-A193-A186B8381BB3',	26 union
select {0},	'1ED093E4-4EB7-4F28-8470-A071EB69F37C',	27 union
select {0},	'86DB8AA7-451E-4DF8-90E1-BBDA92F0324E',	28 union
select {0},	'D6B8D2B1-8B67-4540-9BFD-F053380CCA0F',	29".F(displayProfileId));

            return displayProfileId;
        }

        private void CreateWebDisplayProfilesFromPCProfiles(IDBContext db)
        {
            // For a POS installation, no web copies are made and the method returns before reading
            // any profile.
            if (settingsStore.Load().InstallationType == InstallationType.POS)
            {
	            return;
            }

            var pcProfiles = new List<(int id, string name, int valueButtonSize, int numberRows, DateTime? deletionDate)>();
            
            // Every Type '0' profile is copied, deleted ones included, and each copy keeps its
            // deletion date.
            db.ExecuteReader("SELECT Id, Name, ValueButtonSize, NumberOfProductGroupRows, DeletionDate FROM DisplayProfile WHERE [Type] = '0'", reader =>
            {
	            pcProfiles.Add((
                    Convert.ToInt32(reader[0]), 
                    Convert.ToString(reader[1]),
                    Convert.ToInt32(reader[2]),
                    Convert.ToInt32(reader[3]),
                    reader.IsDBNull(4) ? null : Convert.ToDateTime(reader[4])
                    ));
            });
            
            pcProfiles.ForEach(pcProfile =>
            {
	            // Filled by the callback below from SCOPE_IDENTITY, then used by every later
	            // insert for this profile.
	            var webPosProfileId = -1;
	            
                // The new Type '3' profile copies the value button size and product group rows.
                // Its other layout values are fixed: 12 by 5 main view action buttons and 6 by 5
                // select-location buttons. The name pattern is what AddDesktopProfilesToPC
                // searches for.
                db.WithCommand(@"
INSERT INTO [DisplayProfile] ([Type],[DeletionDate],[Name],[ValueButtonSize],[NumberOfProductGroupRows],[PagerMode],[MainViewActionButtonColumns],[MainViewActionButtonRows],[SelectSaleLocationViewActionButtonColumns],[SelectSaleLocationViewActionButtonRows])
VALUES ('3', @deletionDate, @name, @valueButtonSize, @numberOfProductGroupRows, 0, 12, 5, 6, 5); select SCOPE_IDENTITY()", 
                    cmd =>
                    {
                        db.AddParameterWithValue(cmd, "@deletionDate", (object)pcProfile.deletionDate ?? DBNull.Value);
                        db.AddParameterWithValue(cmd, "@name", $"{pcProfile.id}-{pcProfile.name} [TPV WEB]");
                        db.AddParameterWithValue(cmd, "@valueButtonSize", pcProfile.valueButtonSize);
                        db.AddParameterWithValue(cmd, "@numberOfProductGroupRows", pcProfile.numberRows);
                        
                        webPosProfileId = Convert.ToInt32(cmd.ExecuteScalar());
                        
                    });
                
                // Quick actions keep their positions, common actions follow shifted by 4, and one
                // fixed button goes to 10. For example, quick actions at 0 to 3 and common actions
                // at 0 to 5 end up at 0 to 3, 4 to 9 and 10.
                db.ExecuteNonQuery(@"
INSERT INTO DisplayProfileQuickAction (DisplayProfileId, ActionButtonId, Position)
select {0}, ActionButtonId, Position from DisplayProfileQuickAction where DisplayProfileId = {1}
".F(webPosProfileId, pcProfile.id));
                
                db.ExecuteNonQuery(@"
INSERT INTO DisplayProfileQuickAction (DisplayProfileId, ActionButtonId, Position)
select {0}, ActionButtonId, Position + 4 from DisplayProfileCommonAction where DisplayProfileId = {1}
".F(webPosProfileId, pcProfile.id));
                
                db.ExecuteNonQuery(@"
INSERT INTO DisplayProfileQuickAction (DisplayProfileId, ActionButtonId, Position) VALUES ({0}, 'D0A15D1B-76E7-4D0D-A634-F05E9D742900', 10)
".F(webPosProfileId));
                
                // Other actions move into common actions in four groups of eleven, each group
                // preceded by one fixed button id at 0, 12, 24 or 36. Positions 0–10 become 1–11,
                // 11–21 become 13–23, 22–32 become 25–35, and 33–43 become 37–47. Other actions
                // above 43 are not copied.
                db.ExecuteNonQuery(@"
INSERT INTO DisplayProfileCommonAction (DisplayProfileId, ActionButtonId, Position)
select {0} as DisplayProfileId, 'ACA17932-E0EF-4313-A193-A186B8381BB3' as ActionButtonId, 0 as Position
union
select {0} as DisplayProfileId, ActionButtonId as ActionButtonId, Position + 1 as Position from DisplayProfileOtherAction where DisplayProfileId = {1} and Position <= 10
union
select {0} as DisplayProfileId, 'ACA17932-E0EF-4313-A193-A186B8381BB3' as ActionButtonId, 12 as Position
union
select {0} as DisplayProfileId, ActionButtonId as ActionButtonId, Position + 2 as Position from DisplayProfileOtherAction where DisplayProfileId = {1} and Position > 10 and Position <= 21
union
select {0} as DisplayProfileId, 'ACA17932-E0EF-4313-A193-A186B8381BB3' as ActionButtonId, 24 as Position
union
select {0} as DisplayProfileId, ActionButtonId as ActionButtonId, Position + 3 as Position from DisplayProfileOtherAction where DisplayProfileId = {1} and Position > 21 and Position <= 32
union
select {0} as DisplayProfileId, 'ACA17932-E0EF-4313-A193-A186B8381BB3' as ActionButtonId, 36 as Position
union
select {0} as DisplayProfileId, ActionButtonId as ActionButtonId, Position + 4 as Position from DisplayProfileOtherAction where DisplayProfileId = {1} and Position > 32 and Position <= 43
order by Position

".F(webPosProfileId, pcProfile.id));
                
                // Select-location actions are copied with unchanged positions.
                db.ExecuteNonQuery(@"
INSERT INTO DisplayProfileSelectLocationAction (DisplayProfileId, ActionButtonId, Position)
select {0}, ActionButtonId, Position from DisplayProfileSelectLocationAction where DisplayProfileId = {1}
".F(webPosProfileId, pcProfile.id));
	});
        }

        private void AllowCouponSettingsWithoutGeneratedBySaleFormat(IDBContext db)
        {
            db.AlterColumnType("CouponSettings", "CreatedBySaleFormatId", "int null");
        }

        private void AddSelectSaleLocationToQuickActionsOfWebPos(IDBContext db)
        {
            // Adds one quick action to each Type '3' profile, placed two below the main view
            // column count; for example, 12 columns gives position 10.
            db.ExecuteNonQuery(@"
insert into DisplayProfileQuickAction (DisplayProfileId, ActionButtonId, Position)
select 
	Id as DisplayProfileId, 
	'6BD07A93-79F9-4d78-A82B-1A6009543E79' as ActionButtonId, 
	MainViewActionButtonColumns - 2 as Position 
from 
	DisplayProfile where [Type] = '3'");
        }
    }
}
