/*
 * Carries an array of QR files; there is no constructor, so QRFiles starts null.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SmartMenuPaymentQRsSheetDTO
    {
        public FileContentDTO[] QRFiles { get; set; }
    }
}
