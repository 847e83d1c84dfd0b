/*
 * Describes a named take-out service with its schedule and a non-negative cap on orders per
 * interval, and compares instances by name, cap and schedule.
 */
using CALVILIO.Common.DBC;


namespace CALVILIO.POS.Domain.Restaurant;

public class TakeOutService {
    private string name;
    private int maxOrdersPerInterval;

    /// <summary>
    /// Sets the field directly, so an instance built this way keeps an empty name, which the Name
    /// setter would reject.
    /// </summary>
    public TakeOutService() {
        name = "";
        Schedule = new Schedule();
        // Assigned through the setter, so the non-negative check runs even for the default.
        MaxOrdersPerInterval = 9999;
    }

    public TakeOutService(string name) : this() {
        Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");

        Name = name;
    }

    public string Name {
        get => name;
        set {
            Check.Require(!string.IsNullOrEmpty(value), "El nombre no puede ser nulo o vacío.");

            name = value;
        }
    }

    /// <summary>
    /// Only the constructor assigns it, so every instance has a Schedule unless a subclass replaces
    /// it.
    /// </summary>
    public Schedule Schedule { get; private set; }

    public int MaxOrdersPerInterval {
        get => maxOrdersPerInterval;
        set {
            // Zero passes, so a cap of 0 is accepted; only negatives fail.
            Check.Require(value >= 0, "El valor debe ser mayor o igual que 0");

            maxOrdersPerInterval = value;
        }
    }

    protected bool Equals(TakeOutService other) {
        return string.Equals(name, other.name) && maxOrdersPerInterval == other.maxOrdersPerInterval &&
               Equals(Schedule, other.Schedule);
    }

    public override bool Equals(object? obj) {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((TakeOutService)obj);
    }

    public override int GetHashCode() {
        unchecked {
            int hashCode = (name != null ? name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ maxOrdersPerInterval;
            hashCode = (hashCode * 397) ^ (Schedule != null ? Schedule.GetHashCode() : 0);
            return hashCode;
        }
    }
}
