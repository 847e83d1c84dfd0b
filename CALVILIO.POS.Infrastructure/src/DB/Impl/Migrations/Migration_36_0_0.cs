/*
 * Adds a nullable three-character MenuTag column to Product and sets it to 'M' where Type is 'M'.
 * It then replaces the IsMenuItem bit on DisplayPreparationItem with a non-null MenuTag, copying
 * menu items across as 'M' and all other items as an empty string.
 */
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using System;
using System.Xml.XPath;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_36_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn("Product", "MenuTag");

        protected override void Up(IDBContext db)
        {
            db.AddNullColumn("Product", "MenuTag", "nvarchar(3)");
            db.ExecuteNonQuery("update Product set MenuTag = 'M' where Type = 'M'");

            db.AddNotNullColumn("DisplayPreparationItem", "MenuTag", "nvarchar(3)", "");
            db.ExecuteNonQuery("update DisplayPreparationItem set MenuTag = 'M' where IsMenuItem = 1");
            // The old column is dropped only after its values have been copied into MenuTag.
            db.RemoveColumn("DisplayPreparationItem", "IsMenuItem");
        }
    }
}
