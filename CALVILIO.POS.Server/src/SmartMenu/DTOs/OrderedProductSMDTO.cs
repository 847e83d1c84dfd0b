/*
 * A product as ordered: an optional sale format id or menu id, add-ins, notes, and Items, which
 * maps string keys to further ordered products.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{

    public class OrderedProductSMDTO
    {
        /// <summary>
        /// Every collection starts empty rather than null. Items holds nested OrderedProductSMDTO
        /// arrays, so one product can contain others to any depth.
        /// </summary>
        public OrderedProductSMDTO()
        {
            SaleFormatId = null;
            Addins = new OrderedAddinSMDTO[0];
            Notes = new string[0];
            MenuId = null;
            Items = new Dictionary<string, OrderedProductSMDTO[]>();
        }

        public int? SaleFormatId { get; set; }

        public OrderedAddinSMDTO[] Addins { get; set; }

        public string[] Notes { get; set; }

        public int? MenuId { get; set; }

        public Dictionary<string, OrderedProductSMDTO[]> Items { get; set; }
    }
}
