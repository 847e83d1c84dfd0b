/*
 * Reply listing series. Series starts as a shared empty array, so an empty result is never null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    public class GetSeriesResponse : AbstractMessage
    {
        public GetSeriesResponse()
        {
            Series = Array.Empty<SerieDTO>();
        }

        public SerieDTO[] Series { get; set; }
    }
}
