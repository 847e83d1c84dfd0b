/*
 * Models a handheld POS that builds on PosBase with null cash control, customer display and scale
 * configurations, and fixes fingerprint reading off and search by product group.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;


namespace CALVILIO.POS.Domain.Restaurant;

public class Smartphone : PosBase
{
    
    public Smartphone()
        : this("")
    {
    }

    /// <summary>
    /// The parameterless constructor chains here with an empty name; the card processor and
    /// auto-close session get fresh default instances rather than Null ones.
    /// </summary>
    public Smartphone(string name)
        : base(name, CashControlConfiguration.Null, new CardProcessorConfiguration(),
            CustomerDisplayConfiguration.Null, new AutoCloseSessionConfiguration(), ScaleConfiguration.Null)
    {
    }

    public override PosType Type => PosType.SMARTPHONE;

    public override string ToString()
    {
        return $"Comandera/{Id}: {Name}";
    }

    public override bool UseFingerprintReader
    {
        get { return false; }
        // The getter is fixed at false; the setter only validates, so assigning false is accepted
        // and has no effect, while true fails the check.
        set
        {
            Check.Require(!value, "Los smartphone no soportan lector de huellas");
        }
    }

    public override SearchMode SearchMode
    {
        get { return SearchMode.ProductGroup; }
        // Works the same way: ProductGroup is accepted as a no-op, and any other mode fails the
        // check.
        set
        {
            Check.Require(value == SearchMode.ProductGroup, "Los smartphones solo pueden buscar por grupo de productos");
        }
    }
}
