/*
 * Describes a promotion: its name and code, the date range and weekly schedule it runs on, the POS
 * groups it is valid for, a per-ticket application cap, and the strategy that changes a ticket.
 * Apply hands the schedule, the ticket and an AppliedOffer built from this offer's Id and code to
 * the strategy, then relinks and compacts the lines the strategy split. The dates live on the
 * Schedule object, so replacing Schedule also replaces FromDate and ToDate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
namespace CALVILIO.POS.Domain.Offers
{
    public class Offer : LogicalDeletionEntity<Offer>, IAssignableToPosGroups
    {
        /// <summary>
        /// A new offer defaults to all POS groups, all tickets, and a range from today to thirty
        /// days later, read through SystemTime.
        /// </summary>
        public Offer()
        {
            schedule = new Schedule();
            validPosGroups = new HashSet<PosGroup>();
            ValidForAllPosGroups = true;
            FromDate = SystemTime.Today();
            ToDate = SystemTime.Today().AddDays(30);
            applicationMode = OfferApplicationMode.AllTickets;
        }
        /// <summary>
        /// The parameterless constructor runs first, so its defaults are set and then the given
        /// dates overwrite them; name and code must be non-empty.
        /// </summary>
        public Offer(DateTime fromDate, DateTime toDate, string name, string code, IOfferStrategy strategy)
            : this()
        {
            Check.Require(!string.IsNullOrEmpty(name), "name != null && name != ''");
            Check.Require(!string.IsNullOrEmpty(code), "code != null && code != ''");
            this.name = name;
            this.code = code;
            this.strategy = strategy;
            FromDate = fromDate;
            ToDate = toDate;
        }
        public virtual ApplyOfferResult Apply(Ticket ticket, int maxApplications, bool applyOfferOnFrozenTickets = false)
        {
            // Each split line is remapped to its root original through LinkToOriginalRootLine, so
            // a line split again by later applications still points at the line it first came
            // from.
            var splittedLines = strategy.Apply(schedule, ticket, new AppliedOffer(Id, code), maxApplications, applyOfferOnFrozenTickets).SplittedLines.LinkToOriginalRootLine().ToList();
            // Compaction can take split lines off the ticket; the filter below keeps only split
            // lines still present, so callers never receive lines that are gone.
            ticket.TryCompactSplittedLines(splittedLines.Select(x => x.Splitted).ToArray());
            return new ApplyOfferResult(splittedLines.Where(line => ticket.Lines.Contains(line.Splitted)).ToArray());
        }
        public virtual string Name
        {
            get { return name; }
            set
            {
                Check.Require(
                    !string.IsNullOrEmpty(value),
                    "El nombre no puede ser nulo o vacío.");
                name = value;
            }
        }
        public virtual string Code
        {
            get { return code; }
            set
            {
                Check.Require(
                    !string.IsNullOrEmpty(value),
                    "El código no puede ser nulo o vacío.");
                code = value;
            }
        }
        /// <summary>
        /// Null means no cap; zero is accepted.
        /// </summary>
        public virtual int? MaxApplicationsPerTicket
        {
            get { return maxApplicationsPerTicket; }
            set
            {
                // This checks the incoming value, so a negative value is not set.
                Check.Require(!value.HasValue || value >= 0, "No se puede tener un número máximo de aplicaciones por ticket negativo en una promoción");
                maxApplicationsPerTicket = value;
            }
        }
        public virtual OfferApplicationMode ApplicationMode
        {
            get { return applicationMode; }
            set { applicationMode = value; }
        }
        public virtual DateTime FromDate
        {
            get { return schedule.FromDate; }
            set { schedule.FromDate = value; }
        }
        public virtual DateTime ToDate
        {
            get { return schedule.ToDate; }
            // ToDate drops the time of day, while FromDate keeps whatever time it is given.
            set { schedule.ToDate = value.Date; }
        }
        public virtual Schedule Schedule
        {
            get { return schedule; }
            set
            {
                Check.Require(value != null, "El horario no puede ser nulo");
                schedule = value;
            }
        }
        public virtual string ScheduleDescription { get { return OfferHelper.GetScheduleDescription(schedule.Monday, schedule.Tuesday, schedule.Wednesday, schedule.Thursday, schedule.Friday, schedule.Saturday, schedule.Sunday, schedule.StartTime, schedule.EndTime); } }
        public virtual IOfferStrategy Strategy
        {
            get { return strategy; }
            set
            {
                Check.Require(value != null, "La estrategia no puede ser nula");
                strategy = value;
            }
        }
        /// <summary>
        /// Read from the strategy, so a strategy must be set.
        /// </summary>
        public virtual OfferType Type { get { return strategy.Type; } }
        public virtual IEnumerable<PosGroup> ValidPosGroups { get { return validPosGroups.AsEnumerable(); } }
        public virtual void ClearPosGroups() { validPosGroups.Clear(); }
        /// <summary>
        /// The groups are copied into a list first, so the given sequence is enumerated once.
        /// </summary>
        public virtual void AddPosGroups(IEnumerable<PosGroup> groups) { validPosGroups.AddAll(groups.ToList()); }
        public virtual bool ValidForAllPosGroups { get; set; }
        public override string ToString()
        {
            return String.Format("Promoción/{0}: {1}", Id, Name);
        }
        private string name;
        private string code;
        private OfferApplicationMode applicationMode;
        private IOfferStrategy strategy;
        private Schedule schedule;
        private int? maxApplicationsPerTicket;
        private readonly ISet<PosGroup> validPosGroups;
    }
}
