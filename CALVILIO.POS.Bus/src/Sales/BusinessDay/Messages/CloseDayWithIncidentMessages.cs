/*
 * Request to close a business day with an incident, naming the POS, the user, an incident text and
 * an amount. The response declares nothing beyond what AbstractMessage provides.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages
{
    #region CloseDayWithIncidentRequest
    [ProtoContract]
    public class CloseDayWithIncidentRequest : AbstractMessage
    {
        public CloseDayWithIncidentRequest() : base()
        {
            this.PosId = 0;
            this.UserId = 0;
            // The incident text starts as an empty string rather than null, so an unset incident
            // reads as empty text.
            this.Incident = string.Empty;
            this.Amount = 0m;
        }

        #region PosId
        [ProtoMember(1)]
        public int PosId
        {
            get;
            set;
        }
        #endregion

        #region Incident
        /// <summary>
        /// Incident is tag 2 and UserId is tag 3, which does not follow the order used in the
        /// constructor. Keep these numbers if the members are reordered.
        /// </summary>
        [ProtoMember(2)]
        public string Incident
        {
            get;
            set;
        }
        #endregion

        #region UserId
        [ProtoMember(3)]
        public int UserId
        {
            get;
            set;
        }
        #endregion

        #region Amount
        [ProtoMember(4)]
        public decimal Amount
        {
            get;
            set;
        }
        #endregion
    }
    #endregion

    #region CloseDayWithIncidentResponse
    [ProtoContract]
    public class CloseDayWithIncidentResponse : AbstractMessage
    {
        public CloseDayWithIncidentResponse() : base()
        {
        }
    }
    #endregion
}
