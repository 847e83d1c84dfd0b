/*
 * Attributes that mark how model classes and properties are named and formatted when serialized;
 * the three format attributes turn a date, a time or a date-time value into text.
 */
using System;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	/// <summary>
	/// SerializeInline, SerializeAsChild and SerializeAsNoWrite carry no data and only mark a
	/// property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeInline : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeAsChild : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeAsDate : Attribute, ISerializationFormatAttribute
	{
		private const string FORMAT = "yyyy-MM-dd";

		public string Format(object value)
		{
			// Any value that is not a DateTime, such as a string or a TimeSpan, raises
			// InvalidOperationException; for a DateTime the time part is dropped and only year,
			// month and day are written.
			if (value is DateTime?)
			{
				var date = (DateTime?)value;
				return date == null ? string.Empty : date.Value.ToString(FORMAT);
			}

			throw new InvalidOperationException("SerializeAsDate debe ser usado en propiedades de tipo DateTime o DateTime?");
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeAsTime : Attribute, ISerializationFormatAttribute
	{
		public string Format(object value)
		{
			if (value is TimeSpan?)
			{
				var time = (TimeSpan?)value;
				// Only the Hours and Minutes components are written, two digits each, so seconds
				// and whole days are dropped: 1 day 2 h 5 min 40 s becomes 02:05.
				return time == null ? string.Empty : string.Format("{0:D2}:{1:D2}", time.Value.Hours, time.Value.Minutes);
			}

			throw new InvalidOperationException("SerializeAsTime debe ser usado en propiedades de tipo TimeSpan o TimeSpan?");
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeAsDateTime : Attribute, ISerializationFormatAttribute
	{
		/// <summary>
		/// Writes the date and the time to the second with a literal T between them, without
		/// fractional seconds or offset.
		/// </summary>
		private const string FORMAT = "yyyy-MM-ddTHH:mm:ss";

		public string Format(object value)
		{
			if (value is DateTime?)
			{
				var date = (DateTime?)value;
				return date == null ? string.Empty : date.Value.ToString(FORMAT);
			}

			throw new InvalidOperationException("SerializeAsDateTime debe ser usado en propiedades de tipo DateTime o DateTime?");
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeAsArray : Attribute
	{
		/// <summary>
		/// Defaults leave both names empty and IgnoreIfEmpty off.
		/// </summary>
		public SerializeAsArray()
		{
			this.ElementName = string.Empty;
			this.AttributeName = string.Empty;
			this.IgnoreIfEmpty = false;
		}

		public string ElementName { get; set; }

		public string AttributeName { get; set; }

		public bool IgnoreIfEmpty { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class SerializeAs : Attribute
	{
		/// <summary>
		/// Gives the element name for a whole class, as SaleCenterModel does with SaleCenter.
		/// </summary>
		public SerializeAs(string elementName)
		{
			this.ElementName = elementName;
		}

		public string ElementName { get; set; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class SerializeAsNoWrite : Attribute
	{
	}
}
