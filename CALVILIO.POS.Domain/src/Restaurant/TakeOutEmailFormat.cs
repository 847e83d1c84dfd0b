/*
 * Holds the header text, footer text and accent colour for take-out emails, and compares instances
 * by those three values, so equal formats also produce the same hash code.
 */
using System.Drawing;
using CALVILIO.POS.Domain.Catalogue;


namespace CALVILIO.POS.Domain.Restaurant;

public class TakeOutEmailFormat {
    public TakeOutEmailFormat() {
        Header = "";
        Footer = "";
        // Starts from the digital menu's default colour instead of the zero Color value.
        AccentColor = DigitalMenu.DEFAULT_COLOR;
    }

    public string Header { get; set; }
    public string Footer { get; set; }
    public System.Drawing.Color AccentColor { get; set; }

    protected bool Equals(TakeOutEmailFormat other) {
        return string.Equals(Header, other.Header) && string.Equals(Footer, other.Footer) &&
               AccentColor.Equals(other.AccentColor);
    }

    public override bool Equals(object? obj) {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != GetType()) return false;
        return Equals((TakeOutEmailFormat)obj);
    }

    public override int GetHashCode() {
        unchecked {
            // Null checks let the hash work even if Header or Footer has been set to null through
            // the public setters.
            int hashCode = (Header != null ? Header.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Footer != null ? Footer.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ AccentColor.GetHashCode();
            return hashCode;
        }
    }
}
