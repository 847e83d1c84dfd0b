/*
 * Result of asking whether a delivery note can be reopened. It starts as a refusal, with CanReopen
 * false and an empty Message.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class CanReopenDeliveryNoteResultDTO
    {
        public CanReopenDeliveryNoteResultDTO()
        {
            CanReopen = false;
            Message = "";
        }

        public bool CanReopen { get; set; }

        public string Message { get; set; }
    }
}
