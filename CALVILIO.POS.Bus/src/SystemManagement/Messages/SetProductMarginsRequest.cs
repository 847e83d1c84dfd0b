/*
 * Request message sending product margins for one price list, flagged IsBlocking. Margins uses the
 * same DTO that GetProductMarginsResponse returns, and the properties start as an empty array and
 * 0.
 */
using System;
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SetProductMarginsRequest : PosMessages.AbstractMessage
    {
        public SetProductMarginsRequest()
        {
            Margins = new PosDTO.ProductMarginForEditionDTO[0];
            PriceListId = 0;
        }

        public PosDTO.ProductMarginForEditionDTO[] Margins { get; set; }
        public Int32 PriceListId { get; set; }
    }
}
