/*
 * Gathers the previous purchase for each line of a delivery note. Every lookup uses the note's id,
 * date, supplier and warehouse together with the line's product and unit.
 */
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetPreviousPurchasesHandler : AutoCommitMessageHandler<GetPreviousPurchasesRequest>
    {
        private readonly IPurchaseInfoService service;

        public GetPreviousPurchasesHandler(IPurchaseInfoService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetPreviousPurchasesRequest request)
        {
            var previousPurchases = new List<PreviousPurchaseDTO>();
            
            // Lines are looked up one at a time, so a note with n lines makes n service calls.
            foreach (var line in request.Note.Lines)
            {
                var purchase = service.GetPreviousPurchase(request.Note.Id, request.Note.Date, request.Note.Supplier.Id, request.Note.Warehouse.Id, line.Product.Id, line.Product.Unit.Id);
                // Lines with no earlier purchase are skipped. The result can therefore be shorter
                // than the line list, and its positions do not line up with the lines.
                if (purchase != null)
                {
                    previousPurchases.Add(purchase);
                }
            }

            return new GetPreviousPurchasesResponse
            {
                PreviousPurchases = previousPurchases.ToArray()
            };
        }
    }
}
