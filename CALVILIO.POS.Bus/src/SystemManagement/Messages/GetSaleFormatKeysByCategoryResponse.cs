/*
 * Response message listing SaleFormatForKeyDTO items. The constructor uses Array.Empty, which
 * gives out one shared zero-length array, so SaleFormats starts empty but not null.
 */
using System;
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSaleFormatKeysByCategoryResponse : PosMessages.AbstractMessage
    {
        public GetSaleFormatKeysByCategoryResponse()
        {
            // default values
            this.SaleFormats = Array.Empty<PosDTO.SaleFormatForKeyDTO>();            
        }

        public PosDTO.SaleFormatForKeyDTO[] SaleFormats { get; set; }
    }
}
