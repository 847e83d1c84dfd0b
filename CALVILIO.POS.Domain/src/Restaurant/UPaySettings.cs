/*
 * Merchant and key values for the UPay payment platform, fixed after construction and compared by
 * value.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;


namespace CALVILIO.POS.Domain.Restaurant;

public class UPaySettings : IPaymentPlatformSettings {
    /// <summary>
    /// Empty strings pass the not-null checks, so this yields settings with an empty merchant and
    /// key.
    /// </summary>
    public UPaySettings() : this("", "") {
    }

    public UPaySettings(string merchant, string key) {
        Check.Require(merchant is not null, "El merchant no puede ser nulo");
        Check.Require(key is not null, "La clave no puede ser nula");

        Merchant = merchant;
        Key = key;
    }

    public string Merchant { get; }
    public string Key { get; }

    public PaymentPlatformType PlatformType => PaymentPlatformType.UPay;

    protected bool Equals(UPaySettings other) => string.Equals(Merchant, other.Merchant) && string.Equals(Key, other.Key);

    public override bool Equals(object? obj) {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((UPaySettings)obj);
    }

    /// <summary>
    /// Combines as Merchant hash times 397 XOR Key hash, with 0 used for a null part.
    /// </summary>
    public override int GetHashCode() => ((Merchant != null ? Merchant.GetHashCode() : 0) * 397) ^ (Key != null ? Key.GetHashCode() : 0);
}
