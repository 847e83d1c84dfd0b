/*
 * Attribute placed on classes to describe an action button: a Guid id, the POS types it serves, a
 * module string and a flag for the sale location selection view, from which Visibility is derived.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;
using System;
using System.Collections.Generic;
using System.Linq;
namespace CALVILIO.POS.Bus.Common {
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class ActionButtonAttribute : Attribute {
		public string Module { get; set; }
		public PosType[] PosTypes { get; set; }
		/// <summary>
		/// Rebuilt on every read: MainView always, plus SelectLocationView when
		/// ShowInSelectSaleLocation is true, so true gives two entries.
		/// </summary>
		public ActionButtonVisibility[] Visibility {
			get {
				var x = new List<ActionButtonVisibility>() { ActionButtonVisibility.MainView };
				if (ShowInSelectSaleLocation) x.Add(ActionButtonVisibility.SelectLocationView);
				return x.ToArray();
			}
		}
		public bool ShowInSelectSaleLocation { get; set; }
		public ActionButtonAttribute(string id, params PosType[] posTypes) {
			// A null or empty posTypes array fails this Check.Require.
			Check.Require(posTypes != null && posTypes.Any(), "El botón debe servir para algún tipo de TPV");
			Module = string.Empty;
			PosTypes = posTypes;
			ShowInSelectSaleLocation = false;
			// new Guid(string) throws on text that is not a valid Guid format.
			this.id = new Guid(id);
		}
		private readonly Guid id;
		public Guid Id { get { return id; } }
	}
}
