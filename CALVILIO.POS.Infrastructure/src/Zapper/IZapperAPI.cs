/*
 * Contract for a Zapper payment client: it builds a QR code string for an invoice amount and
 * references, and looks up payments for a set of POS references.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Zapper;

namespace CALVILIO.POS.Infrastructure.Zapper
{
    public interface IZapperAPI
    {
        string GetQrCode(decimal invoiceAmount, string reference, string posReference);
        /// <summary>
        /// An ILookup yields an empty sequence for a missing key, so callers need no missing-key
        /// check.
        /// </summary>
        ILookup<string, ZapperPayment> GetMultipleStatus(IEnumerable<string> posReferences);

        string MerchantId { get; }
        string SiteId { get; }
    }
}
