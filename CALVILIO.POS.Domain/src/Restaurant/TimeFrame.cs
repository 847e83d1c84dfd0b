/*
 * Represents a named daily time window. Only the hour and minute of the given start and end are
 * kept, on a fixed date, so frames compare purely by time of day.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;


namespace CALVILIO.POS.Domain.Restaurant;

public class TimeFrame {
    private readonly string name;
    private readonly DateTime start;
    private readonly DateTime end;

    /// <summary>
    /// Leaves name null and both times at DateTime.MinValue; equality and hashing guard the null
    /// name.
    /// </summary>
    private TimeFrame() { }

    public TimeFrame(string name, DateTime start, DateTime end) {
        Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");
        // Compares times of day after TruncToSeconds, while the stored values keep only minutes.
        // For example, 10:00:00 and 10:00:30 pass this check, yet both are stored as minute 10:00.
        Check.Require(start.TruncToSeconds().TimeOfDay != end.TruncToSeconds().TimeOfDay,
            "Start y end deben ser distintas horas");

        this.name = name;
        // Seconds and date are dropped, for example 2024-style dates at 09:15:42 become 1900-01-01
        // 09:15:00.
        this.start = new DateTime(1900, 1, 1, start.Hour, start.Minute, 0);
        // End gets second 59, so an end of 14:30 covers the whole minute up to 14:30:59.
        this.end = new DateTime(1900, 1, 1, end.Hour, end.Minute, 59);
    }

    public string Name => name;
    public DateTime Start => start;
    public DateTime End => end;

    public override string ToString() => $"Período de Servicio: {Name}";

    protected bool Equals(TimeFrame other) {
        return string.Equals(name, other.name) && start.Equals(other.start) && end.Equals(other.end);
    }

    public override bool Equals(object? obj) {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((TimeFrame)obj);
    }

    public override int GetHashCode() {
        unchecked {
            int hashCode = (name != null ? name.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ start.GetHashCode();
            hashCode = (hashCode * 397) ^ end.GetHashCode();
            return hashCode;
        }
    }
}
