/*
 * Request and response messages for listing system close-outs. The request filters by a date range
 * and POS group ids, and the response returns an array of close-out DTOs.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages;

[TypeScriptMessage]
public class GetSystemCloseOutsRequest : AbstractMessage
{
    public GetSystemCloseOutsRequest()
    {
        From = DateTime.MinValue;
        // To defaults to DateTime.MaxValue and From to MinValue, so an untouched request spans the
        // whole representable date range. The report requests in this folder set both bounds to
        // MinValue instead.
        To = DateTime.MaxValue;
        PosGroupIds = new int[] { };
    }

    public DateTime From { get; set; }

    public DateTime To { get; set; }

    public int[] PosGroupIds { get; set; }
}

[TypeScriptMessage]
public class GetSystemCloseOutsResponse : AbstractMessage
{
    public GetSystemCloseOutsResponse()
    {
        SystemCloseOuts = new SystemCloseOutDTO[] { };
    }

    public SystemCloseOutDTO[] SystemCloseOuts { get; set; }
}
