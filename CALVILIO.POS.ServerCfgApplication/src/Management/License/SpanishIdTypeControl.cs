using System.Windows.Forms;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.ServerCfgApplication.Management.License
{
    /// <summary>
    /// Entry box for the owner's Spanish identity document (DNI, NIE or CIF).
    /// </summary>
    public class SpanishIdTypeControl : TextBox
    {
        /// <summary>
        /// True when the trimmed text is a well-formed DNI, NIE or CIF with a matching control
        /// character; blank text is not valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                string id = this.Text.Trim();
                return id.Length > 0 && SpanishIdValidator.IsValidSpanishId(id);
            }
        }
    }
}
