/*
 * One user's collected payments, with a Total row built from them on demand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Accounting
{
    public class UserPaymentEntry
    {
        /// <summary>
        /// Defaults to an empty name and an empty list, so Total gives zeros.
        /// </summary>
        public UserPaymentEntry()
        {
            UserName = "";
            Collected = new List<CollectedPaymentEntry>();
        }

        public UserPaymentEntry(string userName, IEnumerable<CollectedPaymentEntry> collectedEntries)
        {
            this.UserName = userName;
            this.Collected = collectedEntries;
        }

        public string UserName { get; private set; }
        public IEnumerable<CollectedPaymentEntry> Collected { get; private set; }
        
        /// <summary>
        /// A new total entry with a localized label is created on every read, summing Amount, Tip
        /// and Count. A null passed to the second constructor makes this getter throw.
        /// </summary>
        public CollectedPaymentEntry Total
        {
            get { return new CollectedPaymentEntry(Localize.Text(Res.Doc.ESCPOS_TOTAL), this.Collected.Sum(x => x.Amount), Collected.Sum(x => x.Tip),this.Collected.Sum(x => x.Count)); }
        }
    }
}
