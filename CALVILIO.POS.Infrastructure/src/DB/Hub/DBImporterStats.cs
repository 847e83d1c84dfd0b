/*
 * Counts for an import run; Add folds another set of counts into this one, counter by counter.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub
{
    public class DBImporterStats
    {
        public int Tables { get; set; }
        public int Rows { get; set; }
        public int Updated { get; set; }
        public int Inserted { get; set; }
        public int Skipped { get; set; }
        public int OrphansDeleted { get; set; }

        /// <summary>
        /// Sums each of the six counters into this instance; other is left unchanged, and a null
        /// other throws.
        /// </summary>
        public void Add(DBImporterStats other)
        {
            this.Tables += other.Tables;
            this.Rows += other.Rows;
            this.Updated += other.Updated;
            this.Inserted += other.Inserted;
            this.Skipped += other.Skipped;
            this.OrphansDeleted += other.OrphansDeleted;
        }

    }
}
