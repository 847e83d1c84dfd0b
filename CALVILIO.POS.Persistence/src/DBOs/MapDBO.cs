/*
 * Persists a table map as a name, a priority and an XML document, and reads the map's size and
 * resize mode from that XML when asked. It also records which POS groups may use the map: either
 * all of them through a flag, or only those in an internal set that callers clear and refill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Persistence.DBOs
{
	public class MapDBO : Common.Entity<MapDBO>, IAssignableToPosGroups
	{
		private readonly ISet<PosGroup> validPosGroups;

		public const int DEFAULT_WIDTH = 860;
		public const int DEFAULT_HEIGHT = 592;
		public const string DEFAULT_RESIZE_MODE = "shrink";

		/// <summary>
		/// Starts with an empty name, empty XML and an empty group set; the all-groups flag stays
		/// false here, unlike in the public constructor.
		/// </summary>
		internal MapDBO()
		{
			Name = "";
			XmlSerialization = "";
			Priority = 0;
			this.validPosGroups = new HashSet<PosGroup>();
		}

		public MapDBO(string name, string xmlContent, int priority) : this()
		{
			Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");
			Check.Require(!string.IsNullOrEmpty(xmlContent), "El contenido XML no puede ser nulo o vacío");

			Name = name;
			XmlSerialization = xmlContent;
			ValidForAllPosGroups = true;
			Priority = priority;

		}

		public string Name { get; internal set; }
		public string XmlSerialization { get; internal set; }
		public int Priority { get; set; }

		public int Width
		{
			get
			{
				// The XML is parsed again on every read; a document without a size element or
				// width attribute makes this getter throw rather than fall back to the default.
				if (!string.IsNullOrEmpty(this.XmlSerialization))
				{
					var xml = XDocument.Parse(this.XmlSerialization);
					return int.Parse(xml.Descendants("size").First().Attribute("width").Value);
				}
				else return DEFAULT_WIDTH;
			}
		}

		public int Height
		{
			get
			{
				if (!string.IsNullOrEmpty(this.XmlSerialization))
				{
					var xml = XDocument.Parse(this.XmlSerialization);
					return int.Parse(xml.Descendants("size").First().Attribute("height").Value);
				}
				else return DEFAULT_HEIGHT;
			}
		}

		public string ResizeMode
		{
			get
			{
				if (!string.IsNullOrEmpty(this.XmlSerialization))
				{
					var xml = XDocument.Parse(this.XmlSerialization);
					// A missing resizeMode attribute falls back to shrink, while a missing width
					// or height attribute has no such fallback.
					return xml.Descendants("size").First().Attribute("resizeMode")?.Value ?? DEFAULT_RESIZE_MODE;
				}
				else return DEFAULT_RESIZE_MODE;
			}
		}

		public virtual bool ContainsPosGroup(int posGroupId)
		{
			// When the flag is set, the group set is ignored, so a map with an empty set still
			// matches every group id.
			if (!this.ValidForAllPosGroups)
			{
				return posGroupId.IsIn(this.ValidPosGroups.Select(x => x.Id).ToArray());
			}
			else return true;
		}

		public virtual IEnumerable<PosGroup> ValidPosGroups => this.validPosGroups.AsEnumerable<PosGroup>();

		public virtual void ClearPosGroups()
		{
			this.validPosGroups.Clear();
		}

		public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
		{
			this.validPosGroups.AddAll(groups.ToList());
		}

		public virtual bool ValidForAllPosGroups { get; set; }

		public override string ToString()
		{
			return string.Format("Plano de Mesas/{0}", Id);
		}
	}
}
