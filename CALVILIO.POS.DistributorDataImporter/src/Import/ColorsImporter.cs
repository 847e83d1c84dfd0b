/*
 * Creates or updates colors from the import rows, matching names case-insensitively through
 * ToLower against colors loaded once at the start. A match only gets its Priority set to the row
 * index. A new color is saved with the name, the row index as priority and the parsed display
 * color. The session is flushed after every row.
 */
using System.Linq;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
	[NotInLite]
	public class ColorsImporter : IImporter
	{
		private readonly IColorRepository colorRepository;

		public ColorsImporter(IColorRepository colorRepository)
		{
			this.colorRepository = colorRepository;
		}

		public void Import(DataToImport data, GlobalProgressTracker tracker)
		{
			var sizesInDatabase = colorRepository.FindAll();
			foreach (var row in data.GetColors())
			{
				tracker.DescribeCurrentItemInProgress("Color: {0}", row.Name);
				var foundSize = sizesInDatabase.FirstOrDefault((Color s) => s.Name.ToLower() == row.Name.ToLower());
				if (foundSize != null)
				{
					UpdateColor(foundSize, row.RowIndex);
				}
				else
				{
					CreateColor(row);
				}
				UnitOfWork.CurrentSession.Flush();
			}
		}

		private void UpdateColor(Color color, int newPriority)
		{
			color.Priority = newPriority;
			UnitOfWork.CurrentSession.Update(color);
		}

		private void CreateColor(ColorRow row)
		{
			// ColorTranslator.FromHtml accepts forms such as "#FF0000" or a known color name, and
			// throws on text it cannot parse.
			var obj = new Color(row.Name, row.RowIndex, System.Drawing.ColorTranslator.FromHtml(row.Value));
			UnitOfWork.CurrentSession.Save(obj);
		}
	}
}
