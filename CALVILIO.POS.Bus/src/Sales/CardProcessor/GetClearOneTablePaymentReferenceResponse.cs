/*
 * Response that carries one TablePaymentReferenceDTO. Reference is never initialized, so it may be
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.CardProcessor
{
    public class GetClearOneTablePaymentReferenceResponse : AbstractMessage
    {
        public TablePaymentReferenceDTO Reference { get; set; }
    }
}
