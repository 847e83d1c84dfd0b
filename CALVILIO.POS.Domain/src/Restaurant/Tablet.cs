/*
 * Models a tablet POS with the same null and default device configurations as Smartphone, but with
 * a fixed fingerprint-reader rule and only a starting search mode.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class Tablet:PosBase
    {
        
        public Tablet()
            : this("")
        {
        }

        public Tablet(string name)
            : base(name, CashControlConfiguration.Null, new CardProcessorConfiguration(),
            CustomerDisplayConfiguration.Null, new AutoCloseSessionConfiguration(), ScaleConfiguration.Null)
        {
            // Goes through the inherited SearchMode setter, which this class does not override, so
            // unlike Smartphone the mode can be changed later.
            SearchMode = SearchMode.ProductGroup;
        }

        public override PosType Type => PosType.TABLET;

        public override string ToString()
        {
            return $"Tablet/{Id}: {Name}";
        }

        public override bool UseFingerprintReader
        {
            get { return false; }
            // Assigning false is a no-op; assigning true fails the check, and the getter always
            // returns false.
            set
            {
                Check.Require(!value, "Las tablets no soportan lector de huellas");
            }
        }
    }
}
