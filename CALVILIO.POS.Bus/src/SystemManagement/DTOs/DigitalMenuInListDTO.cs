/*
 * Summarises one digital menu for a list: its main and two additional price lists, link text,
 * license and link flags, and a GlobalId kept as a string. The constructor gives every property a
 * non-null start, with both flags false.
 */
using System;

using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DigitalMenuInListDTO : IWithIdentity
    {
        public DigitalMenuInListDTO() {
            Id = 0;
            Name = string.Empty;
            PriceList = new PriceListInListDTO();
            AdditionalPriceList1 = new PriceListInListDTO();
            AdditionalPriceList2 = new PriceListInListDTO();
            SmartMenuUrl = string.Empty;
            HasLicense = false;
            HasValidLink = false;
            GlobalId = string.Empty;
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
        public PriceListInListDTO PriceList { get; set; }
        public PriceListInListDTO AdditionalPriceList1 { get; set; }
        public PriceListInListDTO AdditionalPriceList2 { get; set; }
        public string SmartMenuUrl { get; set;  }
        public bool HasLicense { get; set; }
        public bool HasValidLink { get; set; }
        public string GlobalId { get; set; }
    }
}
