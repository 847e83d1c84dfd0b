/*
 * The request has no fields of its own; the response returns the customers available for emailing
 * as CustomerForEmailingDTO items.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages;

[TypeScriptMessage]
public class GetAllCustomersForEmailingRequest : AbstractMessage
{
}

[TypeScriptMessage]
public class GetAllCustomersForEmailingResponse : AbstractMessage
{
    public GetAllCustomersForEmailingResponse()
    {
        // Starts empty so a response with no customers still holds an array.
        Customers = [];
    }

    /// <summary>
    /// Gets or sets the value of Customers.
    /// </summary>
    public CustomerForEmailingDTO[] Customers { get; set; }
}
