/*
 * Pairs a non-null value with a non-empty name. The one-argument constructor takes the name from
 * the value's runtime type, so a Ticket instance would be named "Ticket".
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Extensions;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Infrastructure
{
	public class DocumentDataSource
	{
		private readonly string name;
		private readonly object value;

		public DocumentDataSource(object value)
      : this(value.GetType().Name, value)
		{

		}

		public DocumentDataSource(string name, object value)
		{
			DBC.Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");
			DBC.Check.Require(value != null, "El valor no puede ser nulo");

			this.name = name;
			this.value = value;
		}

		public string Name
		{
			get { return name; }
		}

		public object Value
		{
			get { return value; }
		}
	}
}
