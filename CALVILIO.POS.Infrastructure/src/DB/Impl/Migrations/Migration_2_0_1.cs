/*
 * Creates the display profile tables, seeds three profiles and their button layouts, then picks
 * which profile starts active. Up runs three steps in a fixed order. The tables must exist before
 * rows go in, and the activation check can only change rows that LoadInitialProfiles has already
 * inserted. Profile 'F' is inserted active and 'B' and 'C' inactive. ActivateInitialProfile
 * switches to 'B' alone when no live Pos row has any printer name set. Only the 'C' profile gets
 * quick, common and other action rows, all linked to it by the identity returned from its insert.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

	internal class Migration_2_0_1 : Migration
	{
		/// <summary>
		/// Treats the migration as applied once the DisplayProfile table exists. That table is the
		/// first one Up creates.
		/// </summary>
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("DisplayProfile");
		}

		protected override void Up(IDBContext db)
		{
			CreateDisplayProfileTables(db);
			LoadInitialProfiles(db);
			ActivateInitialProfile(db);
		}

        /// <summary>
        /// Counts Pos rows that are not deleted and have at least one of the five printer name
        /// columns holding a non-empty value. With a count of zero, every profile is cleared and
        /// only 'B' is set active. Otherwise the activity set by LoadInitialProfiles, with 'F'
        /// active, stays. Example: two live Pos rows, one with KitchenPrinterName 'K1', give a
        /// count of 1, so nothing changes.
        /// </summary>
        private static void ActivateInitialProfile(IDBContext dbContext)
        {
            // Each printer column is checked for both null and the empty string, so a column
            // holding '' counts as no printer. A row with a DeletionDate is ignored even if it
            // names printers.
            if (Convert.ToInt32(dbContext.ExecuteScalar(@"
						select count(id) 
						from Pos
						where 
							DeletionDate is null and
							(
								(BarPrinterName is not null and BarPrinterName <> '')
								or
								(KitchenPrinterName is not null and KitchenPrinterName <> '')
								or
								(WarmPrinterName is not null and WarmPrinterName <> '')
								or
								(ColdPrinterName is not null and ColdPrinterName <> '')
								or
								(DessertPrinterName is not null and DessertPrinterName <> '')
							)")) <= 0)
            {
                // All rows are cleared first because 'F' was inserted with IsActive = 1. Setting
                // only 'B' without this step would leave two profiles active.
                dbContext.ExecuteNonQuery("UPDATE DisplayProfile set IsActive = 0");
                dbContext.ExecuteNonQuery("UPDATE DisplayProfile set IsActive = 1 where ProfileType = 'B'");
            }
        }

        /// <summary>
        /// Inserts the 'B', 'F' and 'C' profiles in that order, then the action rows of the 'C'
        /// profile.
        /// </summary>
        private static void LoadInitialProfiles(IDBContext db)
		{
			db.ExecuteScalar("INSERT INTO DisplayProfile (IsActive, ProfileType) VALUES (0, 'B'); select SCOPE_IDENTITY()");
			db.ExecuteScalar("INSERT INTO DisplayProfile (IsActive, ProfileType) VALUES (1, 'F'); select SCOPE_IDENTITY()");
			// SCOPE_IDENTITY returns the identity generated by the insert in this same batch, here
			// the new 'C' profile's Id. It comes back as a numeric value, hence Convert.ToInt32.
			var customProfileId = Convert.ToInt32(db.ExecuteScalar("INSERT INTO DisplayProfile (IsActive, ProfileType) VALUES (0, 'C'); select SCOPE_IDENTITY()"));
			// Each template has {0} where the 'C' profile Id goes. The doubled braces are
			// composite-format escapes, so the stored value is the GUID wrapped in single braces.
			// Positions run 0 to 3 for quick actions, 0 to 5 for common actions and 0 to 20 for
			// other actions. Position is part of the primary key, so it must stay unique per
			// profile within each table. ActionButtonId is not part of the key, so one button id
			// may fill several positions, as it does here. The statements run one at a time in
			// array order.
			new[]
				{
					@"INSERT INTO DisplayProfileQuickAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 0, '{{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}}')",
					@"INSERT INTO DisplayProfileQuickAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 1, '{{95A54825-0BCB-45a3-969E-4AA2F9EDD103}}')",
					@"INSERT INTO DisplayProfileQuickAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 2, '{{4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1}}')",
					@"INSERT INTO DisplayProfileQuickAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 3, '{{70CA4472-2B93-4152-8A51-0E7855B7460B}}')",

					@"INSERT INTO DisplayProfileCommonAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 0, '{{AC1F78D0-76D5-47af-9192-D4691EBFB944}}')",
					@"INSERT INTO DisplayProfileCommonAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 1, '{{F074F325-4522-4c93-95EA-316F09724CEB}}')",
					@"INSERT INTO DisplayProfileCommonAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 2, '{{8B31410E-DC74-4253-A362-F90998EAD22C}}')",
					@"INSERT INTO DisplayProfileCommonAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 3, '{{6BD07A93-79F9-4d78-A82B-1A6009543E79}}')",
					@"INSERT INTO DisplayProfileCommonAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 4, '{{7A96A1ED-2331-4d22-942C-1BD083B6816D}}')",
					@"INSERT INTO DisplayProfileCommonAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 5, '{{E23C572D-E8CD-40af-8B17-FAA492B11C87}}')",

					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 0, '{{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 1, '{{B8DC9BCA-4CEB-464f-B88B-7FB877937819}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 2, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 3, '{{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 4, '{{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 5, '{{3BE28070-2151-4be5-802E-BE23F849BC3D}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 6, '{{D85F0DDC-8192-46bc-A71E-FACEC6BBD641}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 7, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 8, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 9, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 10, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 11, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 12, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 13, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 14, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 15, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 16, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 17, '{{ACA17932-E0EF-4313-A193-A186B8381BB3}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 18, '{{1ED093E4-4EB7-4f28-8470-A071EB69F37C}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 19, '{{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}}')",
					@"INSERT INTO DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId) VALUES ({0}, 20, '{{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}}')"
				}
				.Each(c => db.ExecuteNonQuery(c.FormatWith(customProfileId)));
		}

		/// <summary>
		/// Creates DisplayProfile and its three action tables, then adds the foreign keys only
		/// after all four tables exist.
		/// </summary>
		private static void CreateDisplayProfileTables(IDBContext db)
		{
            // ProfileType holds one character. The seed data uses 'B', 'F' and 'C'.
            db.ExecuteNonQuery(@"
			create table DisplayProfile (
				Id INT IDENTITY NOT NULL,
				ProfileType NVARCHAR(1) not null,
				IsActive BIT not null,
				primary key (Id))
			");

            // ActionButtonId is sized at 38 characters, enough for a 36-character GUID plus its
            // two braces. The same three-column layout, keyed on (DisplayProfileId, Position),
            // repeats for the common and other action tables.
            db.ExecuteNonQuery(@"
			create table DisplayProfileQuickAction (
			   DisplayProfileId INT not null,
			   ActionButtonId NVARCHAR(38) not null,
			   Position INT not null,
			   primary key (DisplayProfileId, Position))
			");

            db.ExecuteNonQuery(@"
			create table DisplayProfileCommonAction (
			   DisplayProfileId INT not null,
			   ActionButtonId NVARCHAR(38) not null,
			   Position INT not null,
			   primary key (DisplayProfileId, Position))
			");

            db.ExecuteNonQuery(@"
			create table DisplayProfileOtherAction (
			   DisplayProfileId INT not null,
			   ActionButtonId NVARCHAR(38) not null,
			   Position INT not null,
			   primary key (DisplayProfileId, Position))
			");

            // A reference that names only the table, as here, points at DisplayProfile's primary
            // key, Id.
            db.ExecuteNonQuery(@"alter table DisplayProfileQuickAction add constraint FK_DisplayProfileQuickAction_DisplayProfileId_DisplayProfile foreign key (DisplayProfileId) references DisplayProfile");
            db.ExecuteNonQuery(@"alter table DisplayProfileCommonAction add constraint FK_DisplayProfileCommonAction_DisplayProfileId_DisplayProfile foreign key (DisplayProfileId) references DisplayProfile");
            db.ExecuteNonQuery(@"alter table DisplayProfileOtherAction add constraint FK_DisplayProfileOtherAction_DisplayProfileId_DisplayProfile foreign key (DisplayProfileId) references DisplayProfile");
		}
	}
