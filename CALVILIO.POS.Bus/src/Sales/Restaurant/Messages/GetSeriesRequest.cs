/*
 * Request for the series of one point of sale, with a training mode flag. PosId starts at 0 and
 * IsTrainingMode starts false.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    public class GetSeriesRequest : AbstractMessage
    {
        public GetSeriesRequest()
        {
            PosId = 0;
            IsTrainingMode = false;
        }

        public bool IsTrainingMode { get; set; }

        public int PosId { get; set; }
    }
}
