/*
 * Widget data for one user: name, image id, profile name, last activity time, colour string and
 * two per-user totals.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class UserWidgetDTO
    {
        public UserWidgetDTO()
        {
            UserName = string.Empty;
            // ImageId starts as Guid.Empty, and LastActivity starts at DateTime.MinValue, until
            // real values are assigned.
            ImageId = Guid.Empty;
            ProfileName = string.Empty;
            LastActivity = DateTime.MinValue;
            Color = string.Empty;
            // LinesByUser and InvoicesByUser are decimals, not integers, so they can hold
            // fractional values.
            LinesByUser = decimal.Zero;
            InvoicesByUser = decimal.Zero;
        }
        public string UserName { get; set; }
        public Guid ImageId { get; set; }
        public string ProfileName { get; set; }
        public DateTime LastActivity { get; set; }
        public string Color { get; set; }
        public decimal LinesByUser { get; set; }
        public decimal InvoicesByUser { get; set; }
    }
}
