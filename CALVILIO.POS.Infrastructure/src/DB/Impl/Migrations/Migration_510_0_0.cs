/*
 * Adds Notes columns to purchase-order and delivery-note lines, grants a second permission to
 * profiles that hold a first one, and shrinks large stored images. Images are read, re-encoded and
 * written back one at a time by Id, so only one image's bytes are held in memory at each step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;
using log4net;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_510_0_0 : Migration
    {
        /// <summary>
        /// Used only for progress messages while images are resized.
        /// </summary>
        readonly ILog log = LogManager.GetLogger(typeof(Migration_510_0_0));
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("PurchaseOrderLine", "Notes");
        }

        protected override void Up(IDBContext db)
        {
            AddNotesColumnToPurchaseOrderLine(db);
            AddNotesColumnToIncomingDeliveryNoteLine(db);
            AddShowExpectedStockPermissionToUserProfiles(db);
            ResizeLargeImages(db);
        }

        private void ResizeLargeImages(IDBContext db)
        {
            // Only images whose content exceeds 250000 bytes are picked. Their Ids are read up
            // front as strings before any image is rewritten.
            var largeImageIds = db.GetDataTable("select Id from [Image] where datalength(content) > 250000").GetRows().Select(x=>x["Id"].ToString()).ToArray();
            
            var total = 0;
            foreach (var id in largeImageIds)
            {
                // total is incremented before logging, so the messages run from 1/N through N/N.
                log.DebugFormat("Redimensionando imagen {0}/{1}",++total, largeImageIds.Length );
                byte[] jpegBytes;
                byte[] originalContent = null;
                db.WithCommand("select content from Image where Id = @id", cmd =>
                {
                    db.AddParameterWithValue(cmd, "@id", id);
                    originalContent = cmd.ExecuteScalar() as byte[];
                });
                // The image is decoded from the stored bytes, resized with 1920 by 1920 as the
                // limits, and re-encoded as JPEG with quality argument 40. The streams and bitmaps
                // are disposed at the end of the block.
                using (var originalImageStream = new MemoryStream(originalContent))
                using (var sourceImage = Image.FromStream(originalImageStream))
                using (var resizedImage = sourceImage.GetResized(1920, 1920))
                    jpegBytes = resizedImage.ToJpegByteArray(40L);

                db.WithCommand("update [Image] set Content = @content where Id = @Id", cmd =>
                {
                    db.AddParameterWithValue(cmd, "@id", id);
                    db.AddParameterWithValue(cmd, "@content", jpegBytes);
                    cmd.ExecuteNonQuery();
                });

            }
        }

        private void AddShowExpectedStockPermissionToUserProfiles(IDBContext db)
        {
            var profiles = new List<int>();

            // Every profile holding permission 11103 is collected first, with distinct so each
            // profile appears once. The inserts run only after the reader is done with the
            // connection.
            db.ExecuteReader("select distinct ProfileId from ProfilePermission where Permission = {0}".F(11103), reader => {
                profiles.Add(Convert.ToInt32(reader["ProfileId"]));
            });

            // Each collected profile gets one new row with permission 11105.
            profiles.ForEach(p => db.ExecuteNonQuery("insert into ProfilePermission(ProfileId, Permission) values({0}, {1})".F(p, 11105)));
        }

        private void AddNotesColumnToIncomingDeliveryNoteLine(IDBContext db)
        {
            db.AddNotNullColumn("IncomingDeliveryNoteLine", "Notes", "nvarchar(max)", string.Empty);
        }

        private void AddNotesColumnToPurchaseOrderLine(IDBContext db)
        {
            db.AddNotNullColumn("PurchaseOrderLine", "Notes", "nvarchar(max)", string.Empty);
        }        
    }
}
