/*
 * Schema and data migration that adds SmartMenu payment settings and a GlobalId to workplaces,
 * unique TicketId keys on two draft tables and new kitchen printer and preparation item columns,
 * and shrinks oversized digital menu header images. HasBeenApplied treats the migration as done
 * once Workplace has a GlobalId column. Up runs the steps in a fixed order. The image step runs
 * last and rewrites rows one at a time, logging progress through the class logger.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Extensions;
using log4net;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
    public class Migration_512_0_0: Migration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsColumn("Workplace", "GlobalId");
        }

        protected override void Up(IDBContext db) {
            AddSmartMenuPaymentSettingsToWorkplace(db);
            AddGlobalIdToWorkplace(db);
            AddUniqueTicketIdToSalesOrderDraft(db);
            AddUniqueTicketIdToDeliveryNoteDraft(db);
            AddUPayPaymentConfirmationText(db);
            AddPrintRequestedCoursesToKitchenPrinter(db);
            AddRequestedAtToDisplayPreparationItem(db);
            ResizeDigitalMenusImages(db);
        }

        private void ResizeDigitalMenusImages(IDBContext db) {
            // datalength counts bytes, so only header images larger than 250000 bytes are picked,
            // and all their ids are read into an array before any update runs.
            var ids = db.GetDataTable("select Id from [DigitalMenu] where datalength(HeaderImage) > 250000").GetRows().Select(x => x["Id"].ToString()).ToArray();
            var i = 0;
            foreach(var id in ids) {
                // The pre-increment makes the counter 1-based, so the third of ten images logs
                // 3/10.
                log.DebugFormat("Redimensionando imagen {0}/{1}", ++i, ids.Length);
                byte[] headerImage = null;
                db.WithCommand("select HeaderImage from DigitalMenu where Id = @id", cmd => {
                    db.AddParameterWithValue(cmd, "@id", id);
                    headerImage = (byte[]) cmd.ExecuteScalar();
                });
                // Image.FromStream needs its stream to stay open for the image's lifetime, and the
                // using declarations release the stream, the image and the resized copy at the end
                // of each loop pass.
                using var ms = new MemoryStream(headerImage);
                using var picture = Image.FromStream(ms);
                // The result of GetResized(1920, 1920) is turned into bytes by
                // ToJpegByteArray(40), and those bytes replace the stored header image.
                using var resized = picture.GetResized( 1920 , 1920);
                var jpegBytes = resized.ToJpegByteArray(40);
                db.WithCommand("update [DigitalMenu] set HeaderImage = @content where Id = @Id", cmd => {
                    db.AddParameterWithValue(cmd, "@id", id);
                    db.AddParameterWithValue(cmd, "@content", jpegBytes);
                    cmd.ExecuteNonQuery();
                });
            }
        }

        private void AddRequestedAtToDisplayPreparationItem(IDBContext db) {
            db.AddNullColumn("DisplayPreparationItem", "RequestedAt", "datetime");
            // Copies each preparation's timestamp to all of its items before the source column is
            // dropped, so swapping these two steps would lose the data.
            db.ExecuteNonQuery("update i set i.RequestedAt = d.OrderedItemsRequestedAt from DisplayPreparation d inner join DisplayPreparationItem i on i.DisplayPreparationId = d.Id");
            db.RemoveColumn("DisplayPreparation", "OrderedItemsRequestedAt");
        }

        private void AddPrintRequestedCoursesToKitchenPrinter(IDBContext db) {
            // Existing kitchen printers start with this option off.
            db.AddNotNullColumn("KitchenPrinter", "PrintRequestedCourses", "bit", false);
        }

        /// <summary>
        /// Logger for the image resize progress messages.
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(typeof(Migration_512_0_0));

        private void AddUPayPaymentConfirmationText(IDBContext db) {
            // Existing digital menus get an empty confirmation text instead of NULL.
            db.AddNotNullColumn("DigitalMenu", "UPayPaymentConfirmationText", "nvarchar(max)", "");
        }

        private void AddUniqueTicketIdToSalesOrderDraft(IDBContext db) {
            // SingleOrDefault throws if SalesOrderDraft has more than one unique key; when it has
            // none, the rename is skipped and only the new key is added.
            var constraint = db.GetUniqueKeys("SalesOrderDraft").SingleOrDefault();
            if(constraint != null) {
                // Seguimos llamando "UQ_DELIVERY_NOTE_DRAFT_SERIAL_NUMBER" a la constraint
                // para que no se ejecute de nuevo en el script de la base de datos.
                db.RenameConstraint(constraint, "UQ_DELIVERY_NOTE_DRAFT_SERIAL_NUMBER");
            }
            // Adds an unnamed unique constraint so that each TicketId appears on at most one sales
            // order draft, and the statement fails if existing rows already share a TicketId.
            db.ExecuteNonQuery("ALTER TABLE SalesOrderDraft ADD UNIQUE (TicketId)");
        }

        private void AddUniqueTicketIdToDeliveryNoteDraft(IDBContext db) {
            // Same rule for delivery note drafts, with no existing constraint renamed first.
            db.ExecuteNonQuery("ALTER TABLE DeliveryNoteDraft ADD UNIQUE (TicketId)");
        }

        private void AddGlobalIdToWorkplace(IDBContext db) {
            // Guid.Empty only serves as the default that lets the NOT NULL column be added to
            // existing rows, and the loop below then gives each workplace its own value.
            db.AddNotNullColumn("Workplace", "GlobalId", "nvarchar(100)", Guid.Empty);
            var ids = new List<int>();
            // All ids are collected first so that no update runs while the reader is still open.
            db.ExecuteReader("select Id from Workplace", reader => {
                ids.Add(Convert.ToInt32(reader["id"]));
            });
            foreach(var i in ids) {
                db.WithCommand("update Workplace set GlobalId = @globalId where id = @id", cmd => {
                    // GlobalId.Create is called once per row, so each workplace gets a separate
                    // value.
                    db.AddParameterWithValue(cmd, "@globalId", GlobalId.Create().ToString());
                    db.AddParameterWithValue(cmd, "@id", i);
                    cmd.ExecuteNonQuery();
                });
            }
        }

        private void AddSmartMenuPaymentSettingsToWorkplace(IDBContext db) {
            // All the new settings are NOT NULL with off, empty or zero defaults, so existing
            // workplaces start with SmartMenu payment disabled.
            db.AddNotNullColumn("Workplace", "SmartMenuPaymentEnabled", "bit", false);
            db.AddNotNullColumn("Workplace", "SmartMenuPaymentMerchant", "nvarchar(100)", "");
            db.AddNotNullColumn("Workplace", "SmartMenuPaymentKey", "nvarchar(100)", "");
            db.AddNotNullColumn("Workplace", "SmartMenuPaymentPosId", "int", 0);
            db.AddNotNullColumn("Workplace", "SmartMenuPaymentMethodId", "int", 0);
            db.AddNotNullColumn("Workplace", "SmartMenuDownloadInvoiceTemplateId", "int", 0);
        }
    }
}
