/*
 * Builds a MimeMessage with a plain-text part and an HTML alternative. The HTML embeds the
 * optional header and footer images by content ID. The setters return the builder for chaining,
 * and Build reads whatever they stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MimeKit;

namespace CALVILIO.POS.Domain.Mailing {
	public class MailMessageBuilder {
		public MailMessageBuilder SetContent(string content) {
			this.content = content ?? "";
			// CRLF is replaced before LF, so a Windows line break becomes a single <br> rather
			// than leaving a stray CR. For example, "a\r\nb\nc" becomes "a<br>b<br>c".
			this.htmlContent = (content ?? "").Replace("\r\n", "<br>").Replace("\n", "<br>");
			return this;
		}

		public MailMessageBuilder SetSubject(string subject) {
			this.subject = subject;
			return this;
		}

		public MailMessageBuilder SetHeader(byte[] header) {
			this.header = header;
			return this;
		}

		public MailMessageBuilder SetFooter(byte[] footer) {
			this.footer = footer;
			return this;
		}

		public MimeMessage Build() {
			var builder = new BodyBuilder();
			builder.TextBody = content;
			builder.HtmlBody = BuildAlternateHtmlContent();
			// Both images are added as linked resources whatever their content. GetHtmlHeader and
			// GetHtmlFooter reference them only when their bytes are non-empty.
			builder.LinkedResources.Add("header.jpg", header).ContentId = "header";
			builder.LinkedResources.Add("footer.jpg", footer).ContentId = "footer";

			return new MimeMessage { Subject = subject, Body = builder.ToMessageBody() };
		}

		private string BuildAlternateHtmlContent() {
			return new StringBuilder()
				.Append("<html>")
					.Append(@"<body style=""font-family: Verdana; font-size: 10pt"">")
					.Append(GetHtmlHeader())
					.Append(htmlContent)
					.Append(GetHtmlFooter())
				.Append("</body>")
				.Append("</html>")
				.ToString();
		}

		private string GetHtmlHeader() {
			return !IsNullOrEmpty(header) ? @"<img src=""cid:header""><br>" : string.Empty;
		}

		private string GetHtmlFooter() {
			return !IsNullOrEmpty(footer) ? @"<br><img src=""cid:footer"">" : string.Empty;
		}

		private static bool IsNullOrEmpty(ICollection<byte> data) {
			return data == null || data.Count == 0;
		}

		private string content;
		private string htmlContent;
		private string subject;
		private byte[] header;
		private byte[] footer;
	}
}
