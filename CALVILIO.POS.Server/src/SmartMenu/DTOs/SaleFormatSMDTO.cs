/*
 * A sale format says whether it sells alone or as an add-in, lists the add-in roles it takes, and
 * keys its prices by int. Each price entry has a separate nullable amount for sale as main, as
 * add-in and as menu item.
 */
using System.Collections.Generic;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class SaleFormatPriceSMDTO
    {
        public decimal? AsMain { get; set; }

        public decimal? AsAddin { get; set; }

        public decimal? AsMenuItem { get; set; }
    }

    public class SaleFormatSMDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool SaleableAsMain { get; set; }

        public bool SaleableAsAddin { get; set; }

        public AddinRoleSMDTO[] AddinRoles { get; set; }

        public IDictionary<int, SaleFormatPriceSMDTO> Prices { get; set; }
    }
}
