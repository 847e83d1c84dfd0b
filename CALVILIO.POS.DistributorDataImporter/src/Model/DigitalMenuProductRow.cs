/*
 * Wraps a row without reading any column of its own.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class DigitalMenuProductRow : Row
	{
		public DigitalMenuProductRow(DataRow row) : base(row)
		{
		}
	}
}
