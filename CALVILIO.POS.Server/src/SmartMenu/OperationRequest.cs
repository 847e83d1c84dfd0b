/*
 * Defines the Json.NET message shape for operation requests, which holds a correlation id, a type
 * string and an untyped payload, together with the known type strings. The constant values, not
 * their names, are what travel in Type. Some values are plain words and others are brace-wrapped
 * identifiers.
 */
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.SmartMenu
{
  public class OperationRequest
  {
    [JsonProperty]
    public string CorrelationId { get; set; }

    [JsonProperty]
    public string Type { get; set; }

    [JsonProperty]
    public object Payload { get; set; }
  }

  public class OperationRequestType
  {
    public const string GET_SETTINGS = "getSettings";
    public const string GET_TICKET = "getTicket";
    /// <summary>
    /// The value here is "getTableOrder" rather than a shopping-cart word, and CREATE_SHOPPING_CART
    /// below uses the same table-order wording.
    /// </summary>
    public const string GET_SHOPPING_CART = "getTableOrder";
    public const string PROCESS_SCAN_AND_PAY_PAYMENT = "closeTicket";
    public const string GET_DOCUMENT_AS_PDF = "getInvoiceAsPdf";
    public const string KEEP_ALIVE = "keepAlive";

    public const string CREATE_SHOPPING_CART = "createTableOrder";
    public const string REJECT_CONNECTION = "rejectConnection";

    public const string PLACE_ORDER = "{8A55DFD7-75DB-4170-AF19-BA21EDFB45ED}";

    public const string GET_PLACED_ORDER_DETAILS = "{AB621FBE-34B0-408D-B2CF-6505ECC1AE17}";

    #region Invoicing

    public const string GET_INVOICE_PREVIEW = "{3E5C7B99-B464-49F5-903F-78F4508AAEBD}";
    public const string EMIT_INVOICE = "{821F5770-E298-4259-B471-76516F8A0DE7}";

    #endregion Invoicing
  }
}
