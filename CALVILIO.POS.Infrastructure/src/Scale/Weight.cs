/*
 * Holds the latest reading in kilograms and marks it stable once Update gets the same value for
 * over 200 ms. For example, 1.2 at 0 ms and again at 300 ms is stable. Clear sets it to zero.
 */
using System;

namespace CALVILIO.POS.Infrastructure.Scale
{
    public class Weight
    {
        private DateTime lastChange;

        public Weight()
        {
            Clear();
        }

        public bool IsStable { get; private set; }
        public decimal Kgs { get; private set; }

        public void Update(decimal kgs)
        {
            if (Kgs != kgs)
            {
                lastChange = CALVILIO.Common.System.SystemTime.Now();
            }

            Kgs = kgs;
            IsStable = CALVILIO.Common.System.SystemTime.Now().Subtract(lastChange).TotalMilliseconds > 200;
        }

        public void Clear()
        {
            IsStable = false;
            Kgs = decimal.Zero;
        }
    }
}
