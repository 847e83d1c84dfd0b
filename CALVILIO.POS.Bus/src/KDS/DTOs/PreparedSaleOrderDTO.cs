/*
 * Sale order reference whose Serie starts empty, Number at 0 and Type as Standard.
 */
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.KDS.DTOs;

public class PreparedSaleOrderDTO
{
	public PreparedSaleOrderDTO()
	{
		Serie = string.Empty;
		Number = 0;
		Type = SalesOrderType.Standard;
	}
	public string Serie { get; set; }
	public int Number { get; set; }
	public SalesOrderType Type { get; set; }
}
