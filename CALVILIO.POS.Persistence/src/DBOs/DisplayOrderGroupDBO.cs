/*
 * Stores a list of display-order items under a string key as a persisted entity; key and items are
 * set by the public constructor and can otherwise be changed only inside the class.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Persistence.DBOs
{
	internal class DisplayOrderGroupDBO : Entity<DisplayOrderGroupDBO>
	{
		private DisplayOrderGroupDBO() { }

		public DisplayOrderGroupDBO(string key, IList<DisplayOrderDTO> items)
		{
			Key = key;
			Items = items;
		}

		public string Key { get; private set; }

		public IList<DisplayOrderDTO> Items { get; private set; }

		public override string ToString()
		{
			return string.Format("Grupo de Orden en Pantalla/{0}", Id);
		}
	}
}
