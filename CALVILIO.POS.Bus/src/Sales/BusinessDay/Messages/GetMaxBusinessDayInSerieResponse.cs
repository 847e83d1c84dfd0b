/*
 * Response that holds the latest business day found. It defaults to DateTime.MinValue when nothing
 * has been set.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages;

[TypeScriptMessage]
public class GetMaxBusinessDayInSerieResponse : AbstractMessage
{
	public GetMaxBusinessDayInSerieResponse()
	{
		MaxBusinessDay = DateTime.MinValue;
	}

	public DateTime MaxBusinessDay { get; set; }
}
