/*
 * Produces the ESC/POS markup for a refund voucher from a template and a body that has already
 * been rendered. The content is wrapped in a character-width tag chosen by column count, with the
 * template header before the body. The footer and a paper cut come after it, and a spacer is added
 * before the footer when the footer starts with an image.
 */
using System.Text;

using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;


namespace CALVILIO.POS.Domain.Printing
{
	public class RefundVoucherPrintTemplate
	{
		readonly EscPosTemplate escPosTemplate;
		readonly string bodyContent;

		public RefundVoucherPrintTemplate (EscPosTemplate escPosTemplate, string bodyContent)
		{
			this.escPosTemplate = escPosTemplate;
			this.bodyContent = bodyContent;
		}

		public string BuildContent ()
		{
			var builder = new StringBuilder ();
			// 48 columns or fewer select cpp10, and anything wider selects cpp12; for example, 56
			// columns gives cpp12. The closing tag below must use the same test so that the tags
			// match.
			var columnFontTag = escPosTemplate.Configuration.NumberOfColumns <= 48 ? "<receipt/><cpp10>" : "<receipt/><cpp12>";
			var closingColumnFontTag = escPosTemplate.Configuration.NumberOfColumns <= 48 ? "</cpp10>" : "</cpp12>";
			builder.Append (columnFontTag);
			builder.Append (escPosTemplate.Header.BuildTemplate ());
			builder.Append (bodyContent);
			ApplyPR80Hack (builder, escPosTemplate.Footer);
			builder.Append (escPosTemplate.Footer.BuildTemplate ());
			builder.Append (new PaperCutElement ().BuildTemplate ());
			builder.Append (closingColumnFontTag);

			return builder.ToString ();
		}

		void ApplyPR80Hack (StringBuilder builder, ListElement footer)
		{
			// Adds " $\n$" ahead of the footer only when the footer's first element is an
			// ImageElement; an empty footer adds nothing.
			if (footer.Count > 0 && footer [0] is ImageElement) {
				builder.Append (" $\\n$");
			}
		}
		public string LanguageCode
		{
			get { return escPosTemplate.LanguageCode; }
		}
	}
}
