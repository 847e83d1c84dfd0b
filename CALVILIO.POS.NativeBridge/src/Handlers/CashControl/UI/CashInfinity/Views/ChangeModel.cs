/*
 * Holds the coin and note counts chosen for giving change against an amount to change.
 * Per-denomination stock is read from the DenominationStatus array. Fourteen ChangeQty properties
 * hold the chosen counts, each ChangeDrawer property reads the matching status, and
 * TotalChangeAmount and Denominations are recomputed from the counts on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    public class ChangeModel
    {
        /// <summary>
        /// Stored as given and never copied or changed here; the ChangeDrawer getters look
        /// denominations up in it.
        /// </summary>
        private readonly DenominationStatus[] statuses;

        public ChangeModel(DenominationStatus[] statuses, decimal amountToChange)
        {
            this.statuses = statuses;
            this.AmountToChange = amountToChange;
        }

        /// <summary>
        /// Chosen counts per denomination, default 0; nothing here checks them against the
        /// ChangeDrawer values or AmountToChange.
        /// </summary>
        public int ChangeQty200 { get; set; }
        public int ChangeQty100 { get; set; }
        public int ChangeQty50 { get; set; }
        public int ChangeQty20 { get; set; }
        public int ChangeQty10 { get; set; }
        public int ChangeQty5 { get; set; }
        public int ChangeQty2 { get; set; }
        public int ChangeQty1 { get; set; }
        public int ChangeQty050 { get; set; }
        public int ChangeQty020 { get; set; }
        public int ChangeQty010 { get; set; }
        public int ChangeQty005 { get; set; }
        public int ChangeQty002 { get; set; }
        public int ChangeQty001 { get; set; }

        /// <summary>
        /// Each getter looks its value up again in statuses on every read, so results follow the
        /// array's current contents.
        /// </summary>
        public int ChangeDrawer001
        {
            get { return GetChange(0.01M); }
        }

        public int ChangeDrawer002
        {
            get { return GetChange(0.02M); }
        }

        public int ChangeDrawer005
        {
            get { return GetChange(0.05M); }
        }

        public int ChangeDrawer010
        {
            get { return GetChange(0.10M); }
        }

        public int ChangeDrawer020
        {
            get { return GetChange(0.20M); }
        }

        public int ChangeDrawer050
        {
            get { return GetChange(0.50M); }
        }

        public int ChangeDrawer1
        {
            get { return GetChange(1.00M); }
        }

        public int ChangeDrawer2
        {
            get { return GetChange(2.00M); }
        }

        public int ChangeDrawer5
        {
            get { return GetChange(5.00M); }
        }

        public int ChangeDrawer10
        {
            get { return GetChange(10.00M); }
        }

        public int ChangeDrawer20
        {
            get { return GetChange(20.00M); }
        }

        public int ChangeDrawer50
        {
            get { return GetChange(50.00M); }
        }

        public int ChangeDrawer100
        {
            get { return GetChange(100.00M); }
        }

        public int ChangeDrawer200
        {
            get { return GetChange(200.00M); }
        }

        /// <summary>
        /// Takes the first status whose Value equals the denomination and returns its ChangePieces.
        /// GetValueOr(0) supplies 0 when the lookup yields nothing, and a duplicate value after the
        /// first is ignored.
        /// </summary>
        private int GetChange(decimal value)
        {
            return this.statuses
                .FirstOrDefault(x => x.Value == value)
                .ToMaybe()
                .Convert(x => x.ChangePieces)
                .GetValueOr(0);
        }

        public decimal TotalChangeAmount
        {
            get
            {
                // Example: ChangeQty050 = 3 and ChangeQty10 = 2 give 3 × 0.50 + 2 × 10 = 21.50.
                return GetChangeValues()
                    .Sum(x => x.Key*x.Value);
            }
        }

        public decimal AmountToChange { get; private set; }

        /// <summary>
        /// Eleven values from 0.10 to 200; 0.01, 0.02 and 0.05 are absent here, although they have
        /// counts below.
        /// </summary>
        public static IEnumerable<decimal> AllowedChanges
        {
            get
            {
                return new[]
                {
                    0.10M,
                    0.20m,
                    0.50m,
                    1.00m,
                    2.00m,
                    5.00m,
                    10.00m,
                    20.00m,
                    50.00m,
                    100.00m,
                    200.00m
                };
            }
        }

        /// <summary>
        /// A new dictionary is built on each call, so it always reflects the current counts. Keys
        /// such as 0.1M and 0.10M compare equal as decimals.
        /// </summary>
        IEnumerable<KeyValuePair<decimal, int>> GetChangeValues()
        {
            return new Dictionary<decimal, int>
            {
                {0.01M, ChangeQty001},
                {0.02M, ChangeQty002},
                {0.05M, ChangeQty005},
                {0.1M, ChangeQty010},
                {0.2M, ChangeQty020},
                {0.5M, ChangeQty050},
                {1, ChangeQty1},
                {2, ChangeQty2},
                {5, ChangeQty5},
                {10, ChangeQty10},
                {20, ChangeQty20},
                {50, ChangeQty50},
                {100, ChangeQty100},
                {200, ChangeQty200}
            };
        }

        public Denomination[] Denominations
        {
            get
            {
                // Produces one Denomination for every one of the fourteen entries, including those
                // whose count is 0.
                return GetChangeValues()
                    .Select(x => new Denomination(x.Key, x.Value))
                    .ToArray();
            }
        }

        /// <summary>
        /// Only the chosen counts are zeroed; AmountToChange and the statuses array keep their
        /// values.
        /// </summary>
        public void Reset()
        {
            this.ChangeQty200 = 0;
            this.ChangeQty100 = 0;
            this.ChangeQty50 = 0;
            this.ChangeQty20 = 0;
            this.ChangeQty10 = 0;
            this.ChangeQty5 = 0;
            this.ChangeQty2 = 0;
            this.ChangeQty1 = 0;
            this.ChangeQty050 = 0;
            this.ChangeQty020 = 0;
            this.ChangeQty010 = 0;
            this.ChangeQty005 = 0;
            this.ChangeQty002 = 0;
            this.ChangeQty001 = 0;
        }
    }
}
