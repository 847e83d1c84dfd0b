/*
 * Take-away channel settings with a minimum order amount and a delivery time that keeps only hours
 * and minutes.
 */
using System;
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class TakeAwaySettings : TakeOutSettings
    {
        /// <summary>
        /// Keeps the time of day on a fixed 1900-01-01 date; only its TimeOfDay is ever read.
        /// </summary>
        private DateTime deliveryTime;
        
        public TakeAwaySettings()
        {
            MinOrderAmount = decimal.Zero;
            DeliveryTime = TimeSpan.FromMinutes(30);
        }

        public override SmartMenuOrderSettingsType Type => SmartMenuOrderSettingsType.TakeAway;

        public decimal MinOrderAmount { get; set; }
        public TimeSpan DeliveryTime
        {
            get { return deliveryTime.TimeOfDay; }
            // Keeps only the Hours and Minutes components. Example: 1 day 2:30:45 becomes
            // 02:30:00, and the 30-minute default reads back as 00:30:00. A negative TimeSpan
            // gives negative components, so the DateTime constructor throws
            // ArgumentOutOfRangeException.
            set { deliveryTime = new(1900, 1, 1, value.Hours, value.Minutes, 0); }
        }
    }
}
