/*
 * Reply listing VAT entries. Vats starts as a shared empty array, so an empty result is never
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetVatsResponse : AbstractMessage
    {
        public GetVatsResponse()
        {
            Vats = Array.Empty<VatDTO>();
        }

        public VatDTO[] Vats { get; set; }
    }
}
