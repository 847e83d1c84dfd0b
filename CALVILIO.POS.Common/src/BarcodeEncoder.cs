using System.Linq;

namespace CALVILIO.POS.Common
{
    /// <summary>
    /// Encodes document ids into the barcodes printed on documents. <see cref="EntityType"/> names
    /// the kind of document an id or a global id belongs to.
    /// </summary>
    public static partial class BarcodeEncoder
    {
        public enum EntityType
        {
            Ticket,
            Invoice,
            GiftInvoice,
            Cancellation,
            CID,
            DeliveryNote,
            DELIVERY_NOTE,
            DocumentNumber,
            SalesOrder,
            Payment
        }

        private const int TypeDigits = 2;
        private const int IdDigits = 10;

        /// <summary>
        /// Digits only, so any symbology can print it: the entity type's number in two digits, then
        /// the id in ten. Ticket 42 gives "000000000042".
        /// </summary>
        public static string EncodeId(EntityType type, int id)
        {
            return ((int)type).ToString("D" + TypeDigits) + id.ToString("D" + IdDigits);
        }

        /// <summary>
        /// False unless the barcode is one that <see cref="EncodeId"/> makes for this entity type.
        /// </summary>
        public static bool TryDecodeId(EntityType type, string barcode, out int id)
        {
            id = 0;
            barcode = barcode?.Trim();
            if (barcode == null || barcode.Length != TypeDigits + IdDigits || !barcode.All(char.IsDigit))
                return false;
            if (barcode.Substring(0, TypeDigits) != ((int)type).ToString("D" + TypeDigits))
                return false;
            return int.TryParse(barcode.Substring(TypeDigits), out id);
        }
    }
}
