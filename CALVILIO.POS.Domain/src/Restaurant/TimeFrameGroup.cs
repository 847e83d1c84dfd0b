/*
 * An entity that groups a named list of time frames; the list is replaced as a whole through
 * SetTimeFrames and exposed for enumeration.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;


namespace CALVILIO.POS.Domain.Restaurant;

public class TimeFrameGroup : Entity<TimeFrameGroup> {
    private readonly IList<TimeFrame> timeFrames;

    /// <summary>
    /// Leaves Name null until it is assigned.
    /// </summary>
    public TimeFrameGroup() {
        timeFrames = new List<TimeFrame>();
    }

    public TimeFrameGroup(string name) {
        Name = name;
        timeFrames = new List<TimeFrame>();
    }

    public virtual string Name { get; set; }

    /// <summary>
    /// Clears before adding, so the new list keeps the input's order and any duplicates it
    /// contains.
    /// </summary>
    public virtual void SetTimeFrames(IEnumerable<TimeFrame> timeFrames) {
        this.timeFrames.Clear();
        timeFrames.Each(this.timeFrames.Add);
    }

    public IEnumerable<TimeFrame> TimeFrames => timeFrames.AsEnumerable();

    public override string ToString() => $"Grupo Periodo de Servicio/{Id}: {Name}";
}
