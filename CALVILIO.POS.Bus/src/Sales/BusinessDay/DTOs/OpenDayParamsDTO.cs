/*
 * Parameters for opening a business day: a default initial amount, which starts at zero, and an
 * optional system business day.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.DTOs
{
    public class OpenDayParamsDTO
    {
        public OpenDayParamsDTO()
        {
            DefaultInitialAmount = 0;
            // SystemBusinessDay is nullable and starts null when no day is set.
            SystemBusinessDay = null;
        }

        public decimal DefaultInitialAmount { get; set; }
        public DateTime? SystemBusinessDay { get; set; }
    }
}
