/*
 * Removes the three print template references from WebAdmin, drops the unique key on SaleCenter,
 * adds a view of sale center display names and fills in empty kitchen print template names. Up
 * fixes the names first. It then removes the WebAdmin foreign keys before their columns.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_101_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The migration counts as applied once BasicInvoicePrintTemplateId is gone from
            // WebAdmin, which DeletePrintTemplatesFromWebAdmin removes.
            return !db.ExistsColumn("WebAdmin", "BasicInvoicePrintTemplateId");
        }

        protected override void Up(IDBContext db)
        {
            FixKitchenPrintTemplateName(db);
            DeletePrintTemplatesFromWebAdmin(db);
            DeleteSaleCenterUniqueKey(db);
            CreateSaleCenterFullNameView(db);
        }

        private void CreateSaleCenterFullNameView(IDBContext db)
        {
            // A sale center valid for all POS groups, or with no joined workplace, keeps its plain
            // name; otherwise the workplace is appended, e.g. "Bar" in workplace "Terrace" gives
            // "Bar / Terrace". The left joins yield one row per linked POS group.
            db.ExecuteNonQuery(
@"
create view SaleCenterFullName
as select 
	sc.Id,
	case
		when sc.ValidForAllPosGroups = 1 or w.Name is null then sc.Name
		when sc.ValidForAllPosGroups = 0 then sc.Name + ' / ' + w.Name
	end as 'FullName'
from
	SaleCenter sc 
	left join SaleCenterPosGroups scpg 
		on scpg.SaleCenterId = sc.Id
	left join PosGroup pg
		on scpg.PosGroupId = pg.Id
	left join Workplace w
		on pg.WorkplaceId = w.Id");
        }

        private void DeleteSaleCenterUniqueKey(IDBContext db)
        {
            // Single throws unless SaleCenter has exactly one unique key, so nothing is dropped
            // when the key is missing or ambiguous.
            var uniqueKey = db.GetUniqueKeys("SaleCenter").Single();
            db.DropConstraint("SaleCenter", uniqueKey);
        }
        
        private void DeletePrintTemplatesFromWebAdmin(IDBContext db)
        {
            db.DropConstraint("WebAdmin", "FK_WebAdmin_BasicInvoicePrintTemplateId_PrintTemplate");
            db.DropConstraint("WebAdmin", "FK_WebAdmin_StandardInvoicePrintTemplateId_PrintTemplate");
            db.DropConstraint("WebAdmin", "FK_WebAdmin_DeliveryNotePrintTemplateId_PrintTemplate");
            db.RemoveColumn("WebAdmin", "BasicInvoicePrintTemplateId");
            db.RemoveColumn("WebAdmin", "StandardInvoicePrintTemplateId");
            db.RemoveColumn("WebAdmin", "DeliveryNotePrintTemplateId");
        }

        private void FixKitchenPrintTemplateName(IDBContext db)
        {
            // Quotes in the localized name are doubled to keep the SQL literal valid; only rows
            // with an empty or null name change.
            db.ExecuteNonQuery("update KitchenPrintTemplate set Name = '{0}' where Name = '' or Name is null".F(Localize.Text(Res.Const.DEFAULT_DATA_LOADER_KITCHEN_PRINT_TEMPLATE_NAME).Replace("'", "''")));
        }
    }
}
