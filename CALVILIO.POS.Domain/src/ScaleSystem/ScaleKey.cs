/*
 * Places a sale format on one cell of a scale counter's key grid, identified by table, row and
 * column. The public constructor requires a non-null sale format and non-negative coordinates.
 * Equality and hashing cover all four values, which lets a hash set reject a second identical key.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.ScaleSystem
{
    public class ScaleKey
    {
        /// <summary>
        /// Leaves every value at its default, including a null SaleFormat.
        /// </summary>
        internal ScaleKey()
        {
        }

        public ScaleKey(int table, int row, int column, SaleFormat saleFormat)
        {
            Check.Require(saleFormat != null, "El formato de venta no puede ser nulo");
            Check.Require(table >= 0, "La mesa debe ser mayor o igual que 0.");
            Check.Require(row >= 0, "La fila debe ser mayor o igual que 0.");
            Check.Require(column >= 0, "La columna debe ser mayor o igual que 0.");

            Table = table;
            Row = row;
            Column = column;
            SaleFormat = saleFormat;
        }

        public virtual int Table { get; private set; }
        public virtual int Row { get; private set; }
        public virtual int Column { get; private set; }
        public virtual SaleFormat SaleFormat { get; private set; }

        public virtual bool Equals(ScaleKey other)
        {
            if(other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the sale formats with object.Equals, which also handles null on either
            // side.
            return other.Table == Table && other.Row == Row && other.Column == Column && Equals(other.SaleFormat, SaleFormat);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Accepts only the exact ScaleKey type; a derived runtime type compares unequal.
            if (obj.GetType() != typeof (ScaleKey))
            {
                return false;
            }
            return Equals((ScaleKey)obj);
        }

        /// <summary>
        /// Combines the coordinates and the sale format hash with multiply-by-397 and XOR, wrapping
        /// on overflow. It calls SaleFormat.GetHashCode directly, so it relies on the non-null sale
        /// format that the public constructor demands.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Table;
                hashCode = (hashCode * 397) ^ Row;
                hashCode = (hashCode * 397) ^ Column;
                hashCode = (hashCode * 397) ^ SaleFormat.GetHashCode();
                return hashCode;
            }
        }
    }
}
