/*
 * Holds one day's payment totals for two named sources, each split into total, internal and
 * external amounts, plus tips. The constructor stamps Day with the current local time and zeroes
 * the amounts.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class AgoraPaymentsSalesByDayDTO
    {
        public AgoraPaymentsSalesByDayDTO()
        {
            // DateTime.Now gives local time at construction, unlike the MinValue default used by
            // the other report DTOs, so an unset Day still looks like a real date.
            this.Day = DateTime.Now;
            this.AgoraTotal = 0;
            this.AgoraInternal = 0;
            this.AgoraExternal = 0;
            this.AdyenTotal = 0;
            this.AdyenInternal = 0;
            this.AdyenExternal = 0;
        }

        public DateTime Day { get; set; }
        public Decimal AgoraTotal { get; set; }
        public Decimal AgoraInternal { get; set; }
        public Decimal AgoraExternal { get; set; }
        /// <summary>
        /// Tips is not set in the constructor, but as a decimal it still starts at zero.
        /// </summary>
        public Decimal Tips { get; set; }
        public Decimal AdyenTotal { get; set; }
        public Decimal AdyenInternal { get; set; }
        public Decimal AdyenExternal { get; set; }
    }
}
