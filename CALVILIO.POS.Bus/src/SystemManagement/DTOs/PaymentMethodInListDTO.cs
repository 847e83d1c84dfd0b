using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a payment method, with its groups and workplaces flattened to summary text.
    /// </summary>
    public class PaymentMethodInListDTO : IWithIdentity
    {
        public PaymentMethodInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            GroupsSummary = string.Empty;
            WorkplacesSummary = string.Empty;
            Priority = 0;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string GroupsSummary { get; set; }
        public string WorkplacesSummary { get; set; }
        public int Priority { get; set; }
    }
}
