/*
 * Records which take-out order status changes should trigger an email, which email account sends
 * it and the email format to use, with value equality over all of them. The account is stored as
 * null whenever it equals the EmailAccount.Null sentinel and read back as that sentinel, so the
 * property never returns null. Equality and hashing work on the stored field rather than the
 * property, so two options that both hold the sentinel compare equal.
 */
using CALVILIO.POS.Domain.Mailing;


namespace CALVILIO.POS.Domain.Restaurant;

public class TakeOutNotificationOptions {
    /// <summary>
    /// Null here stands for EmailAccount.Null; the property converts in both directions.
    /// </summary>
    private EmailAccount? emailAccount;

    public TakeOutNotificationOptions() {
        EmailAccount = EmailAccount.Null;
        OnReceived = false;
        OnAccepted = false;
        OnRejected = false;
        OnPreparing = false;
        OnPrepared = false;
        OnDelivered = false;
        OnDelivering = false;
        EmailFormat = new TakeOutEmailFormat();
    }

    public bool OnReceived { get; set; }
    public bool OnAccepted { get; set; }
    public bool OnRejected { get; set; }
    public bool OnPreparing { get; set; }
    public bool OnPrepared { get; set; }
    public bool OnDelivering { get; set; }
    public bool OnDelivered { get; set; }

    public EmailAccount EmailAccount {
        get => emailAccount ?? EmailAccount.Null;
        // Assigning the sentinel clears the field, so the constructor's assignment leaves
        // emailAccount null and the getter still returns EmailAccount.Null.
        set => emailAccount = Equals(value, EmailAccount.Null) ? null : value;
    }

    public TakeOutEmailFormat EmailFormat { get; set; }

    protected bool Equals(TakeOutNotificationOptions other) {
        // Uses the field, so both sides having no account (null) counts as a match without calling
        // Equals on the sentinel.
        return Equals(emailAccount, other.emailAccount) && OnReceived.Equals(other.OnReceived) &&
               OnAccepted.Equals(other.OnAccepted) && OnRejected.Equals(other.OnRejected) &&
               OnPreparing.Equals(other.OnPreparing) && OnPrepared.Equals(other.OnPrepared) &&
               OnDelivering.Equals(other.OnDelivering) && OnDelivered.Equals(other.OnDelivered) &&
               Equals(EmailFormat, other.EmailFormat);
    }

    public override bool Equals(object? obj) {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((TakeOutNotificationOptions)obj);
    }

    public override int GetHashCode() {
        unchecked {
            int hashCode = (emailAccount != null ? emailAccount.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ OnReceived.GetHashCode();
            hashCode = (hashCode * 397) ^ OnAccepted.GetHashCode();
            hashCode = (hashCode * 397) ^ OnRejected.GetHashCode();
            hashCode = (hashCode * 397) ^ OnPreparing.GetHashCode();
            hashCode = (hashCode * 397) ^ OnPrepared.GetHashCode();
            hashCode = (hashCode * 397) ^ OnDelivering.GetHashCode();
            hashCode = (hashCode * 397) ^ OnDelivered.GetHashCode();
            // EmailFormat has a public setter with no null check, so the hash guards against null
            // the same way Equals(object, object) does.
            hashCode = (hashCode * 397) ^ (EmailFormat != null ? EmailFormat.GetHashCode() : 0);
            return hashCode;
        }
    }
}
