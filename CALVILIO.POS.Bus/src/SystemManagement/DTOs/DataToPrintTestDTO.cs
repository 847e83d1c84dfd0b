/*
 * Gathers the coupon, RDL and ESC/POS template lists together with installed printer names into
 * one serializable object. Each starts as an empty array, so a fresh instance holds zero items
 * rather than null.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DataToPrintTestDTO
    {
        public DataToPrintTestDTO()
        {
            CouponTemplates = new CouponPrintTemplateForEditionDTO[] { };
            RdlTemplates = new RdlTemplateForEditionDTO[] { };           
            EscPosTemplates = new EscPosTemplateForEditionDTO[] { };
            InstalledPrinters = new string[] { };
        }
        public CouponPrintTemplateForEditionDTO[] CouponTemplates { get; set; }
        public RdlTemplateForEditionDTO[] RdlTemplates { get; set; }
        public EscPosTemplateForEditionDTO[] EscPosTemplates { get; set; }
        public string[] InstalledPrinters { get; set; }
    }
}
