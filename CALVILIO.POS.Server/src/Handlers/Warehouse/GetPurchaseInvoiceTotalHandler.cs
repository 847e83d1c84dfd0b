/*
 * Computes the totals of a purchase invoice from its delivery notes. Each note is loaded read-only
 * by id. The notes' amounts are combined in a CompositeAmount using the supplier's surcharge flag
 * and a tax adjustment built from the invoice's tax deltas. Gross, tax, surcharge, net and the
 * per-rate taxes are then copied into a DocumentTotalDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse;

public class GetPurchaseInvoiceTotalHandler : AutoCommitMessageHandler<GetPurchaseInvoiceTotalRequest>
{
    private readonly IIncomingDeliveryNoteRepository repository;

    public GetPurchaseInvoiceTotalHandler(IIncomingDeliveryNoteRepository repository)
    {
        this.repository = repository;
    }

    protected override AbstractMessage Process(GetPurchaseInvoiceTotalRequest request)
    {
        var totalDTO = new DocumentTotalDTO();

        // An invoice with no delivery notes makes no repository calls and returns the DTO exactly
        // as constructed.
        if (request.Invoice.DeliveryNotes.Length > 0)
        {
            var notes = request.Invoice.DeliveryNotes.Select(note => repository.GetForReadOnly(note.Id)).ToArray();
            var amounts = notes.Select(note => note.Amount);

            // This sequence is lazy and is walked again for every tax rate in the projection
            // below.
            var lines = notes.SelectMany(x => x.Lines);

            var taxAdjustment = CreateAdjustment(notes, request.Invoice.TaxDeltas);
            var amount = new CompositeAmount(amounts, request.Invoice.Supplier.ApplySurcharge, false, taxAdjustment);

            totalDTO.GrossAmount = amount.Gross;
            totalDTO.TaxAmount = amount.Tax;
            totalDTO.SurchargeAmount = amount.Surcharge;
            totalDTO.NetAmount = amount.Net;
            // Each non-zero tax takes the VatId of the first note line whose product has the same
            // VAT rate, so every such rate is expected to appear on some loaded line.
            totalDTO.Taxes = amount.NonZeroTaxes.Select(
                x => new TaxDTO
                {
                    VatId = lines.First(l => l.Product.VatRate == x.VatRate).Product.VatId,
                    Gross = x.Gross,
                    Surcharge = x.Surcharge,
                    SurchargeRate = x.SurchargeRate,
                    Tax = x.Tax,
                    VatRate = x.VatRate
                }
            ).ToArray();
        }

        return new GetPurchaseInvoiceTotalResponse { Total = totalDTO };
    }

    /// <summary>
    /// Only deltas whose VatId occurs on at least one line of the loaded notes are applied, so a
    /// delta for a VAT type absent from these notes is ignored.
    /// </summary>
    private TaxAdjustment CreateAdjustment(IncomingDeliveryNote[] notes, TaxDeltaDTO[] taxDeltas)
    {
        var adjustment = new TaxAdjustment(5);

        var currentVatIds = notes.SelectMany(x => x.Lines.Select(l => l.Product.VatId)).Distinct().ToArray();

        adjustment.Set(
            taxDeltas
                .Where(
                    x => currentVatIds.Contains(x.VatId)
                )
                .Select(
                    x => new TaxDelta(x.VatId, x.VatRate, x.SurchargeRate, x.Gross, x.Tax, x.Surcharge)
                )
        );

        return adjustment;
    }
}
