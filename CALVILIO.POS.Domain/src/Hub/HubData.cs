/*
 * Holds a hub payload as an id, a version and XML content, all set once at construction. Instances
 * compare by value, so two objects with equal fields are equal and hash alike.
 */
namespace CALVILIO.POS.Domain.Hub
{
	public class HubData
	{
		private readonly string id;
		private readonly string version;
		private readonly string xmlContent;

		private HubData()
		{
		}

		public HubData(string id, string version, string xmlContent)
		{
			this.id = id;
			this.version = version;
			this.xmlContent = xmlContent;
		}

		public string Id
		{
			get { return id; }
		}

		public string Version
		{
			get { return version; }
		}

		public string XmlContent
		{
			get { return xmlContent; }
		}

		protected bool Equals(HubData other)
		{
			return id.Equals(other.id) && string.Equals(xmlContent, other.xmlContent) && string.Equals(version, other.version);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires an exact runtime type match, so an instance of a subclass never equals a
			// plain HubData.
			if (obj.GetType() != this.GetType()) return false;
			return Equals((HubData) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Combines the three field hashes with 397 multipliers and XOR. The unchecked
				// block lets overflow wrap instead of throwing.
				int hashCode = id.GetHashCode();
				hashCode = (hashCode*397) ^ (xmlContent.GetHashCode()*397);
				hashCode = hashCode ^ version.GetHashCode();
				return hashCode;
			}
		}
	}
}
