/*
 * Reshapes several tables in one pass. It drops AuditEvent.DeletionDate and rebuilds the
 * ProductCategory primary key without its index column. It renames a fixed set of foreign keys to
 * a Table_Column_Referenced pattern. Finally, it rewrites stored image paths so they point at a
 * network share on this machine instead of the local install folder. Only the AuditEvent column is
 * checked to decide whether the migration already ran.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	internal class Migration_1_4_5 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return !db.ExistsColumn("AuditEvent", "DeletionDate");
		}

		protected override void Up(IDBContext db)
		{
			db.RemoveColumn("AuditEvent", "DeletionDate");
			
			// The key's name is looked up in the database rather than written in, because it must
			// be known before DropConstraint can remove it. The old key has to be gone before a
			// new primary key can be added.
			var keyName = db.GetPrimaryKeyName("ProductCategory");
			db.DropConstraint("ProductCategory", keyName);
			db.RemoveColumn("ProductCategory", "ProductCategoryIndex");
			// With the composite key, each product–category pair may appear only once. If existing
			// rows hold a duplicate pair, adding the key fails.
			db.AddPrimaryKey("ProductCategory", new[] { "ProductId", "CategoryId" });

			// Se renombran las foreign keys para que sigan un estándar
			#region Rename foreign keys
			var foreignKeys = new Dictionary<string, string>
			{
				{ "FK1F94D86A53B9FC68A4FC79B6", "FK_Product_FamilyId_Family" },
				{ "FK1F94D86AFA0CC1A2", "FK_Product_VatId_Vat" },
				{ "FK4022F9D747006F54", "FK_ProductCategory_ProductId_Product" },
				{ "FK4022F9D7E47A768A", "FK_ProductCategory_CategoryId_Category" },
				{ "FK768B43E7937DCB5C", "FK_SaleLocation_SaleCenterId_SaleCenter" },
				{ "FK842AD1932D97E92F", "FK_TicketPayment_MethodId_PaymentMethod" },
				{ "FK842AD193540788B", "FK_TicketPayment_TicketId_Ticket" },
				{ "FK8CB974292BC07FEB", "FK_UserPermission_UserId_User" },
				{ "FK93E9F8652BC07FEB", "FK_CashTransaction_UserId_User" },
				{ "FK93E9F86557A74D4D", "FK_CashTransaction_PosId_Pos" },
				{ "FKB942A065540788B", "FK_TicketLine_TicketId_Ticket" },
				{ "FKBB3AB23937DCB5C", "FK_SaleCenterPrice_SaleCenterId_SaleCenter" },
				{ "FKD20783565CF3F8D1", "FK_ProductAddins_MainProductId_Product" },
				{ "FKD2078356B1ADE943", "FK_ProductAddins_AddinId_Product" },
				{ "FKDFCAF05FC69034A", "FK_IndexItem_IndexedGroupId_IndexedGroup" },
				{ "FKF39AE90A63F37CC9", "FK_TicketLineAddin_TicketLineId_TicketLine" },
				{ "FKF58D8E9B26741373", "FK_Pos_InvoicePrintTemplateId_PrintTemplate" },
				{ "FKF58D8E9B9F0270D5", "FK_Pos_TicketPrintTemplateId_PrintTemplate" },
				{ "FKFFA69680449227EF", "FK_Ticket_CollecterUserId_User" },
				{ "FKFFA696809708E270", "FK_Ticket_CollecterPosId_Pos" },
				{ "FKFFA69680AD52F1CB", "FK_Ticket_OpenerUserId_User" }
			};
			// Each dictionary entry maps a current constraint name to its new name.
			// RenameConstraint receives only those two names and no table.
			foreach (var keyValue in foreignKeys)
				db.RenameConstraint(keyValue.Key, keyValue.Value);
			#endregion Rename foreign keys

			// Both values stay null if the registry lookup throws, and a null installationDir
			// skips the whole path rewrite below.
			string domain = null;
			
			string installationDir = null;
			try
			{
				// Se obtiene el directorio de instalación mediante el registro de Windows
				installationDir = Registry32.GetValue<string>(RegistryHive.LocalMachine, @"Software\CALVILIO Microelectronics\Agora", "InstallLocation", null);
				// Builds a UNC path from the machine name, for example \\POS01\ followed by the
				// share folder and a trailing backslash.
				domain = string.Format(@"\\{0}\AgoraShared\", Environment.MachineName);
			}
			catch { }
			
			if (installationDir != null)
			{
				// Single quotes are doubled so the path can sit inside a SQL string literal, for
				// example C:\It's\ becomes C:\It''s\.
				installationDir = installationDir.Replace("'", "''");
				domain = domain?.Replace("'", "''");
				// SQL replace swaps every occurrence of the install folder inside StyleImageFile.
				// Rows whose path lacks it are left as they are, and NULL stays NULL. The same
				// statement runs for six tables; user is bracketed because it is a reserved word
				// in SQL Server.
				db.ExecuteNonQuery(string.Format(@"update product set StyleImageFile = replace(StyleImageFile, '{0}', '{1}')", installationDir, domain));
				db.ExecuteNonQuery(string.Format(@"update family set StyleImageFile = replace(StyleImageFile, '{0}', '{1}')", installationDir, domain));
				db.ExecuteNonQuery(string.Format(@"update category set StyleImageFile = replace(StyleImageFile, '{0}', '{1}')", installationDir, domain));
				db.ExecuteNonQuery(string.Format(@"update [user] set StyleImageFile = replace(StyleImageFile, '{0}', '{1}')", installationDir, domain));
				db.ExecuteNonQuery(string.Format(@"update salecenter set StyleImageFile = replace(StyleImageFile, '{0}', '{1}')", installationDir, domain));
				db.ExecuteNonQuery(string.Format(@"update salelocation set StyleImageFile = replace(StyleImageFile, '{0}', '{1}')", installationDir, domain));
			}
		}
	}
}
