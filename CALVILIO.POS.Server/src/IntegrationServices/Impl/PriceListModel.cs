/*
 * Carries one price list from a PriceList element. VatIncluded holds a TicketType value that the
 * importer copies into the list's TicketType.
 */
using System;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    [SerializeAs("PriceList")]
    public class PriceListModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public TicketType VatIncluded { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
    }
}
