/*
 * Holds one barcode value, optionally tied to a size and colour, and compares instances by value.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Catalogue;

public class ProductBarcode
{
    private readonly string value;
    private readonly Size size;
    private readonly Color color;

    
    public ProductBarcode()
    {
    }

    public ProductBarcode(string value,
        Size size,
        Color color)
    {
        Check.Require(!string.IsNullOrEmpty(value), "value no puede ser vacío");
        Check.Require(size != null, "size deber != null");
        Check.Require(color != null, "El color no puede ser nulo");

        // Size and colour go together: both Null for a regular barcode, or both real for a
        // size-and-colour one. A mix of the two fails the check.
        Check.Require(color == Color.Null && size == Size.Null ||
                      color != Color.Null && size != Size.Null,
                      "O lleva tallas y colores, o no lleva ninguna de las cosas");


        this.value = value.Trim();
        // Null sentinels are stored as null and mapped back to Size.Null and Color.Null by the
        // getters, so the Size and Color getters never return null.
        this.size = size == Size.Null ? null : size;
        this.color = color == Color.Null ? null : color;
    }

    public ProductBarcode(string value) :
        this(value, Size.Null, Color.Null)
    {
    }


    public virtual string Value => value;

    public virtual Size Size => size ?? Size.Null;

    public virtual Color Color => color ?? Color.Null;

    public virtual bool IsRegular => Color == Color.Null && Size == Size.Null;

    public bool Equals(ProductBarcode other)
    {
        if (other == null) return false;
        if (ReferenceEquals(this, other)) return true;

        // Compares the stored fields, where a Null size or colour has already become null. The
        // value is compared after trimming, so barcodes built from " 123" and "123" are equal.
        return Equals(other.value, value) && Equals(other.size, size) && Equals(other.color, color);
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != typeof (ProductBarcode)) return false;
        return Equals((ProductBarcode) obj);
    }

    public override int GetHashCode()
    {
        return (((value != null ? value.GetHashCode() : 0)*397) ^ (size != null ? size.GetHashCode() : 0))*397 ^ (color != null ? color.GetHashCode() : 0);
    }
}
