/*
 * Purchase helpers keyed by product, unit, warehouse and supplier at a date: a price proposal, the
 * previous purchase, a nullable default regular supplier id, and an internal-purchase check.
 */
namespace CALVILIO.POS.Server.Services;

using System;
using CALVILIO.POS.Bus.Warehouse.DTOs;

public interface IPurchaseInfoService
{
	PriceProposalDTO GetPriceProposal(int productId, int unitId, int warehouseId, int supplierId, DateTime date);
	PreviousPurchaseDTO GetPreviousPurchase(int deliveryNoteId, DateTime date, int supplierId, int warehouseId, int productId, int unitId);
	Int32? GetDefaultRegularSupplierId(int warehouseId, int productId, DateTime fromDate);
    bool IsInternalPurchase(int warehouseId, int supplierId);
}
