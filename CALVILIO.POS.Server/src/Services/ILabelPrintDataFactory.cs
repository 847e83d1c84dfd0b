/*
 * Builds LabelPrintData from three kinds of label DTO. Only the purchased-or-produced case returns
 * an array, and it takes a price list id plus an optional alternative one.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Services
{
	public interface ILabelPrintDataFactory
	{
		LabelPrintData CreateFromSampleLabel(SampleLabelDTO sampleLabel);
		LabelPrintData CreateFromProductLabel(ProductLabelDTO label);
		LabelPrintData[] CreateFromPurchasedOrProducedProductLabel(PurchasedOrProducedProductLabelDTO label, int priceListId, Maybe<int> alternativePriceListId);
	}
}
