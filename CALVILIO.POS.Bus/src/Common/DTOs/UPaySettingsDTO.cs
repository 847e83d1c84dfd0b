using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.DTOs
{
    /// <summary>
    /// Informació de la configuració de UPay
    /// </summary>
    public class UPaySettingsDTO
    {
        /// <summary>
        /// Both fields start empty, never null.
        /// </summary>
        public UPaySettingsDTO() {
            this.Key = "";
            this.Merchant = "";
        }

        public string Key { get; set; }
        public string Merchant { get; set; }
    }
}
