/*
 * ESC/POS print template whose content is built by joining, in a fixed order, a page start marker,
 * the header elements, each section string of its TemplateConfiguration, the footer elements, a
 * paper cut and an end marker. The template also creates EscPosPrintJob instances for a printer
 * and takes its description from the configuration. Equality requires a positive matching Id, and
 * the hash code is computed once and cached.
 */
using System;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements;
using CALVILIO.POS.Domain.Printing.Tickets.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos
{
    public class EscPosTemplate : PrintTemplate
    {
        public const string START_PAGE_TEXT = "<receipt/><cpp10>";
        public const string END_PAGE_TEXT = "</cpp10>";

        /// <summary>
        /// Set on the first GetHashCode call and never reset, so the hash stays fixed even if Id
        /// changes later.
        /// </summary>
        private int? hashCode;

        public EscPosTemplate()
        {
            Name = "";
            Configuration = new TemplateConfiguration();
            Header = new ListElement();
            Footer = new ListElement();
        }

        public virtual TemplateConfiguration Configuration { get; set; }

        public virtual ListElement Header { get; set; }

        public virtual ListElement Footer { get; set; }

        public virtual string BuildContent()
        {
            var builder = new StringBuilder();

            builder.Append(START_PAGE_TEXT);
            builder.Append(Header.BuildTemplate());
            // The order of these appends is the print order; TrainingHeader is written both before
            // FixedHeader and again after Zapper.
            builder.Append(Configuration.ExtraInformation);
            builder.Append(Configuration.TrainingHeader);
            builder.Append(Configuration.FixedHeader);
            builder.Append(Configuration.TicketLine);
            builder.Append(Configuration.MajorGroup);
            builder.Append(Configuration.Tax);
            builder.Append(Configuration.FixedFooter);
            builder.Append(Configuration.Payment);
            builder.Append(Configuration.Customer);
            builder.Append(Configuration.Notes);
            builder.Append(Configuration.Options);
            builder.Append(Configuration.Barcode);
            builder.Append(Configuration.Zapper);
            builder.Append(Configuration.TrainingHeader);

            // Runs after the configuration sections and before the footer; when the footer starts
            // with an image, it inserts the text " $\n$" between them.
            ApplyPR80Hack(builder, Footer);

            builder.Append(Footer.BuildTemplate());
            builder.Append(new PaperCutElement().BuildTemplate());
            builder.Append(END_PAGE_TEXT);

            return builder.ToString();
        }

        public override PrintTemplateType Type
        {
            get { return PrintTemplateType.EscPos; }
        }

        public override string Description
        {
            get { return Configuration.Description; }
        }

        public override PrintJob CreatePrintJob(string printerName, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor)
        {
            return new EscPosPrintJob(printerName, this, data, numberOfCopies, executor);
        }

        private void ApplyPR80Hack(StringBuilder builder, ListElement footer)
        {
            if (footer.Count > 0)
            {
                var firstFooterElement = footer[0];
                var firstElementIsAnImage = firstFooterElement is ImageElement;
                if (firstElementIsAnImage)
                {
                    builder.Append(" $\\n$");
                }
            }
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this)) return true;
            var other = obj as EscPosTemplate;
            if (other == null) return false;
            // A template with Id 0 equals only itself by reference, so two unsaved templates are
            // never equal even with identical content.
            return Id > 0 && other.Id == Id;
        }

        public override int GetHashCode()
        {
            if (hashCode != null) return hashCode.Value;

            if (Id != default(int))
            {
                hashCode = string.Format("{0}/{1}", this.GetType().Name, Id).GetHashCode();

                return hashCode.Value;
            }

            // Without an Id, a random hash is cached, so an unsaved template keeps one stable hash
            // for its lifetime, which matches the reference-only equality above.
            hashCode = Guid.NewGuid().GetHashCode();
            return hashCode.Value;
        }
    }
}
