/*
 * Abstract base for the per-channel SmartMenu order settings; it holds the shared POS, user,
 * payment method and name fields, and each subclass reports its own kind through Type.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Domain.Restaurant;

public abstract class SmartMenuOrderSettings : LogicalDeletionEntity<SmartMenuOrderSettings>
{
    protected SmartMenuOrderSettings()
    {
        // The ids start at 0, and AskForTableCompanions keeps its default of false.
        PosId = 0;
        UserId = 0;
        PaymentMethodId = 0;
        Name = String.Empty;
    }

    public virtual string Name { get; set; }
    public virtual int PosId { get; set; }
    public virtual int UserId { get; set; }
    public virtual int PaymentMethodId { get; set; }
    public virtual bool AskForTableCompanions { get; set; }

    public abstract SmartMenuOrderSettingsType Type { get; }

    /// <summary>
    /// A hard cast: it throws InvalidCastException when this instance is not a T, so call
    /// Is&lt;T&gt; first when the subtype is unknown.
    /// </summary>
    public T As<T>() where T : SmartMenuOrderSettings
    {
        return (T)this;
    }

    /// <summary>
    /// Uses `as`, so it returns false rather than throwing for a non-matching subtype.
    /// </summary>
    public bool Is<T>() where T : SmartMenuOrderSettings
    {
        return (this as T) != null;
    }

    public override string ToString()
    {
        return $"Configuración de Pedidos SmartMenu/{Id}: {Name} ({Type.GetDescription()})";
    }
}
