/*
 * Turns a downloaded version file into a validated ClientUpgrade; the file is UTF-8 XML whose
 * update element holds version and url children. Every format failure surfaces as
 * ArgumentException: malformed XML is wrapped, a missing node is reported with its path, and
 * ClientUpgrade rejects bad values.
 */
namespace CALVILIO.POS.Infrastructure.Update.Impl
{
	using global::System;
	using global::System.Text;
	using global::System.Xml;
	using CALVILIO.Common.DBC;
	using CALVILIO.POS.Common.Localization;

	public class ClientUpgradeParser : IClientUpgradeParser
	{
		public ClientUpgrade Parse(byte[] buffer)
		{
			Check.Require(buffer != null, "buffer debe ser != null");
			string xml = Encoding.UTF8.GetString(buffer);

			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external entities and DTDs are not fetched while loading.
				doc.XmlResolver = null;
				doc.LoadXml(xml);

				string version = this.GetInnerText(doc, "/update/version");
				string url = this.GetInnerText(doc, "/update/url");
				return new ClientUpgrade(version, url);
			}
			catch (XmlException ex)
			{
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_VERSION_FILE_HAS_INCORRECT_FORMAT), "buffer",  ex);
			}
		}

		public string GetInnerText(XmlDocument document, string path)
		{
			XmlNode node = document.SelectSingleNode(path);
			if (node == null)
				throw new ArgumentException(Localize.Text(Res.Msg.MSG_VERSION_FILE_HAS_INVALID_NODE, path));
			return node.InnerText;
		}
	}
}
