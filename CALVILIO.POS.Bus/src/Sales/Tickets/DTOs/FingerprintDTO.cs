/*
 * Pairs a Name with a Data string, and both start as empty strings.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class FingerprintDTO
    {
        public FingerprintDTO()
        {
            Name = "";
            Data = "";
        }

        public string Name { get; set; }
        public string Data { get; set; }
    }
}
