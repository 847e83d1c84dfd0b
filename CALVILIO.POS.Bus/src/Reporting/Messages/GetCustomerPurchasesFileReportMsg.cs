/*
 * Describes a customer-purchases report exchange: the request gives the date span, POS group ids
 * and file format, and the response returns the rendered file as bytes. Of the two classes, only
 * the request sets IsBlocking on its TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetCustomerPurchasesFileReportRequest : AbstractMessage
    {
        #region Constructors

        /// <summary>
        /// With no setters called, the dates equal DateTime.MinValue, no group ids are listed and
        /// PDF is chosen.
        /// </summary>
        public GetCustomerPurchasesFileReportRequest()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            PosGroupsIds = new int[] { };
            FileType = ReportFileType.PDF;
        }

        #endregion

        #region Members

        public DateTime From { get; set; }

        public DateTime To { get; set; }

        public int[] PosGroupsIds { get; set; }

        public ReportFileType FileType { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetCustomerPurchasesFileReportResponse : AbstractMessage
    {
        #region Constructors

        public GetCustomerPurchasesFileReportResponse()
        {
            Report = new byte[] { };
        }

        #endregion

        #region Members

        public byte[] Report { get; set; }

        #endregion
    }
}
