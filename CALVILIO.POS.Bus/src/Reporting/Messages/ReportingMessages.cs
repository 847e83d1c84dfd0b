/*
 * Request and response pairs for two sales reports, sent on the bus as protobuf-net contracts.
 * Each request carries a date range, an invoice profile and a set of POS group ids. Each response
 * carries one report DTO. Both requests use the same members, tag numbers and defaults, and every
 * class derives from AbstractMessage.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    #region GetPriceListSalesReportRequest
    [ProtoContract]
    public class GetPriceListSalesReportRequest : AbstractMessage
    {
        public GetPriceListSalesReportRequest()
            : base()
        {
            // DateTime.MinValue marks both ends of the range as unset. protobuf-net runs this
            // constructor before reading, so a payload without From or To leaves this value in
            // place.
            this.From = DateTime.MinValue;
            this.To = DateTime.MinValue;
            // A request that never sets InvoiceProfile asks for the NonMigrated profile.
            this.InvoiceProfile = InvoiceProfile.NonMigrated;
            // The array starts empty rather than null, so code can loop over it without a null
            // check.
            this.PosGroupsIds = new int[] { };
        }

        #region From
        /// <summary>
        /// Tags 1 to 4 fix the wire layout; protobuf-net matches fields by these numbers, not by
        /// name. Renumbering a member breaks payloads built with the old numbers.
        /// </summary>
        [ProtoMember(1)]
        public DateTime From { get; set; }
        #endregion
        #region To
        [ProtoMember(2)]
        public DateTime To { get; set; }
        #endregion
        #region InvoiceProfile
        [ProtoMember(3)]
        public InvoiceProfile InvoiceProfile { get; set; }
        #endregion
        #region PosGroupId
        [ProtoMember(4)]
        public int[] PosGroupsIds { get; set; }
        #endregion
    }
    #endregion

    #region GetPriceListSalesReportResponse
    [ProtoContract]
    public class GetPriceListSalesReportResponse : AbstractMessage
    {
        public GetPriceListSalesReportResponse()
            : base()
        {
            // The report is created up front, so a response read without tag 1 still has a
            // non-null Report.
            this.Report = new PriceListSalesReportDTO();
        }

        #region Report
        [ProtoMember(1)]
        public PriceListSalesReportDTO Report { get; set; }
        #endregion
    }
    #endregion

    #region GetUserSalesReportRequest
    /// <summary>
    /// This request has the same members, tags and defaults as the price list request above; only
    /// the report type in the response differs.
    /// </summary>
    [ProtoContract]
    public class GetUserSalesReportRequest : AbstractMessage
    {
        public GetUserSalesReportRequest()
            : base()
        {
            this.From = DateTime.MinValue;
            this.To = DateTime.MinValue;
            this.InvoiceProfile = InvoiceProfile.NonMigrated;
            this.PosGroupsIds = new int[] { };
        }

        #region From
        [ProtoMember(1)]
        public DateTime From { get; set; }
        #endregion
        #region To
        [ProtoMember(2)]
        public DateTime To { get; set; }
        #endregion
        #region InvoiceProfile
        [ProtoMember(3)]
        public InvoiceProfile InvoiceProfile { get; set; }
        #endregion
        #region PosGroupId
        [ProtoMember(4)]
        public int[] PosGroupsIds { get; set; }
        #endregion
    }
    #endregion

    #region GetUserSalesReportResponse
    [ProtoContract]
    public class GetUserSalesReportResponse : AbstractMessage
    {
        public GetUserSalesReportResponse()
            : base()
        {
            // The UserSalesReportDTO starts empty, so Report is not null after construction.
            this.Report = new UserSalesReportDTO();
        }

        #region Report
        [ProtoMember(1)]
        public UserSalesReportDTO Report { get; set; }
        #endregion
    }
    #endregion
}
