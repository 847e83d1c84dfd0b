/*
 * Imports sizes by matching each row's name, ignoring case, against all sizes loaded at the start.
 * A match has its priority set to the row's RowIndex. A row with no match creates and saves a new
 * size with that priority. The session is flushed after every row.
 */
using System.Linq;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Security;
using Persistence = CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
    [NotInLite]
    public class SizesImporter : IImporter
    {
        private readonly ISizeRepository sizeRepository;

        public SizesImporter(ISizeRepository sizeRepository)
        {
            this.sizeRepository = sizeRepository;
        }

        public void Import(DataToImport data, GlobalProgressTracker tracker)
        {
            var sizes = sizeRepository.FindAll();

            foreach (SizeRow row in data.GetSizes())
            {
                tracker.DescribeCurrentItemInProgress("Talla: {0}", row.Name);

                // Both names are lowercased before comparing, so a row "M" matches an existing
                // size "m".
                Size foundSize = sizes.FirstOrDefault(s => s.Name.ToLower() == row.Name.ToLower());

                if (foundSize != null)
                {
                    // The priority comes from the row's position (RowIndex), so the order of rows
                    // in the source decides the order of sizes.
                    UpdatePriority(foundSize, row.RowIndex);
                }
                else
                {
                    CreateSize(row, row.RowIndex);
                }

                Persistence.UnitOfWork.CurrentSession.Flush();
            }
        }

        private void CreateSize(SizeRow row, int priority)
        {
            var size = new Size(row.Name, priority);
            Persistence.UnitOfWork.CurrentSession.Save(size);
        }

        private void UpdatePriority(Size size, int newPriority)
        {
            size.Priority = newPriority;
            Persistence.UnitOfWork.CurrentSession.Update(size);
        }
    }
}
