/*
 * Holds the section strings that EscPosTemplate.BuildContent joins in order, plus page sizing
 * values and a description, identified by a Guid. The constructor sets every string section to
 * empty so joining them never meets null. Equality and hashing use only Id, so two configurations
 * with different content but the same Guid compare equal.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements;
using CALVILIO.POS.Domain.Printing.Tickets.Rdl;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos
{
    public class TemplateConfiguration
    {
        public TemplateConfiguration()
        {
            // Stays Guid.Empty until a known configuration Id, such as those in
            // DefaultPrintTemplates, is assigned.
            Id = Guid.Empty;

            // PageHeightInLines starts at 0 and TicketLineHeightInLines at 1; NumberOfColumns is
            // not assigned and keeps the int default of 0.
            PageHeightInLines = 0;
            TicketLineHeightInLines = 1;

            Description = "";
            FixedHeader = "";
            FixedFooter = "";
            Customer = "";
            Tax = "";
            MajorGroup = "";
            Payment = "";
            Options = "";
            TicketLine = "";
            ExtraInformation = "";
            Notes = "";
            Barcode = "";
            Zapper = "";
            TrainingHeader = "";
        }

        public Guid Id { get; set; }

        public string Description { get; set; }

        public int PageHeightInLines { get; set; }

        public int TicketLineHeightInLines { get; set; }

        public int NumberOfColumns { get; set; }

        public string FixedHeader { get; set; }

        public string FixedFooter { get; set; }

        public string TicketLine { get; set; }

        public string Payment { get; set; }

        public string Customer { get; set; }

        public string Tax { get; set; }

        public string MajorGroup { get; set; }

        public string Options { get; set; }

        public string ExtraInformation { get; set; }

        public string Notes { get; set; }

        public string Barcode { get; set; }

        public string Zapper { get; set; }

        public string TrainingHeader { get; set; }

        public bool Equals(TemplateConfiguration obj)
        {
            if (obj == null)
                return false;

            // The section strings and sizes play no part in equality, so editing them does not
            // change whether two configurations match.
            return Id.Equals(obj.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact type, so an instance of a derived configuration type never equals
            // a TemplateConfiguration.
            if (obj.GetType() != typeof(TemplateConfiguration))
                return false;

            return this.Equals((TemplateConfiguration)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
