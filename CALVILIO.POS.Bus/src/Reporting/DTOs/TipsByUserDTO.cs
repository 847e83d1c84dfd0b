/*
 * Holds one user's tip amount for one business day. It defaults to id 0, an empty name,
 * DateTime.MinValue and a zero amount.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TipsByUserDTO
    {
        public TipsByUserDTO()
        {
            UserId = 0;
            UserName = "";
            BusinessDay = DateTime.MinValue;
            TipAmount = 0M;
        }

        public int UserId { get; set; }
        public string UserName { get; set; }
        public DateTime BusinessDay { get; set; }
        public decimal TipAmount { get; set; }
    }
}
