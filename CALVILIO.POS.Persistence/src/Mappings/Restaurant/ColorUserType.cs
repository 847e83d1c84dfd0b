/*
 * An NHibernate user type that keeps a Color in a 10-character string column as "0x" plus eight
 * hex digits, and reads it back with Convert.ToInt32 in base 16.
 */
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace CALVILIO.POS.Persistence.Mappings
{
	/// <summary>
	/// Stores a <see cref="Color"/> as the text "0xAARRGGBB" (the StyleBackColor columns, whose
	/// default is "0xFFFFFFFF").
	/// </summary>
	public class ColorUserType : IUserType
	{
		public SqlType[] SqlTypes => new[] { new StringSqlType(10) };

		public System.Type ReturnedType => typeof(Color);

		/// <summary>
		/// Color is treated as an immutable value, so DeepCopy, Replace, Assemble and Disassemble
		/// pass the value through unchanged.
		/// </summary>
		public bool IsMutable => false;

		public new bool Equals(object x, object y) => object.Equals(x, y);

		public int GetHashCode(object x) => x == null ? 0 : x.GetHashCode();

		public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
		{
			var text = (string)NHibernateUtil.String.NullSafeGet(rs, names[0], session);
			// For example, "0xFFFF0000" parses as the signed int -65536 and gives opaque red. A
			// null or empty column gives Color.Empty.
			return string.IsNullOrEmpty(text) ? Color.Empty : Color.FromArgb(Convert.ToInt32(text, 16));
		}

		public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
		{
			// A null value writes a null column. Any Color writes all eight digits, alpha
			// included.
			var text = value == null ? null : "0x" + ((Color)value).ToArgb().ToString("X8", CultureInfo.InvariantCulture);
			NHibernateUtil.String.NullSafeSet(cmd, text, index, session);
		}

		public object DeepCopy(object value) => value;

		public object Replace(object original, object target, object owner) => original;

		public object Assemble(object cached, object owner) => cached;

		public object Disassemble(object value) => value;
	}
}
