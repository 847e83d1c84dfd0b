/*
 * Builds the request objects sent to an Adyen payment terminal for sales, refunds, aborts, status
 * queries, card acquisition, reversals and printing. Each public method fills a typed message tree
 * and starts it with CreateHeader, which fixes the message type to "Request" and the protocol to
 * "3.0" and checks that the service ID has exactly 10 characters; every caller passes
 * CardProcessorTransactionId.Create(10). Sale and Refund also attach SaleToAcquirerData, which
 * GeAcquirerData builds from the environment and the transaction metadata. Refund reuses Sale, and
 * Abort and Status echo a MessageReference from an earlier message. The only state the factory
 * holds is the injected environment.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;
using CALVILIO.POS.Infrastructure.System;
using Microsoft.VisualBasic.Devices;
using Newtonsoft.Json;
using SaleData = CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common.SaleData;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AdyenMessageFactory : IAdyenMessageFactory
{
    /// <summary>
    /// Supplies the product name and application version that GeAcquirerData reports as the
    /// merchant application.
    /// </summary>
    private readonly ISystemEnvironment systemEnvironment;

    public AdyenMessageFactory(ISystemEnvironment systemEnvironment)
    {
        this.systemEnvironment = systemEnvironment;
    }

    /// <summary>
    /// Builds the header shared by every request. The category and class are chosen per message,
    /// for example "Payment"/"Service" for a sale and "Print"/"Device" for printing. POIID is the
    /// terminal serial. SaleID is the POS reference for a sale, the original SaleID for Abort and
    /// Status, and "AgoraServer" for the other requests.
    /// </summary>
    private MessageHeader CreateHeader(
        string messageCategory,
        string messageClass,
        string serviceId,
        string deviceSerial,
        string saleId)
    {
        // Require rejects a service ID whose length is not 10, so every caller must generate
        // exactly ten characters.
        CALVILIO.Common.DBC.Check.Require(serviceId.Length == 10,
            "El serviceId debe ser de longitud 10");
        return new MessageHeader
        {
            MessageCategory = messageCategory,
            MessageClass = messageClass,
            MessageType = "Request",
            POIID = deviceSerial,
            ProtocolVersion = "3.0",
            ServiceID = serviceId,
            SaleID = saleId,
        };
    }

    /// <summary>
    /// Produces the SaleToAcquirerData string: application and device details plus a metadata
    /// action are serialized to JSON with Newtonsoft, and the UTF-8 bytes of that JSON are
    /// Base64-encoded.
    /// </summary>
    private string GeAcquirerData(TransactionMetadata metadata)
    {
        // With no related XML a new AdyenTransactionData is used, so an empty string is never
        // deserialized. Otherwise the earlier transaction's PSP reference is read from its stored
        // XML.
        var transactionData = string.IsNullOrEmpty(metadata.RelatedTransactionXmlDetails) ? new AdyenTransactionData() : XmlSerializer<AdyenTransactionData>.Deserialize(metadata.RelatedTransactionXmlDetails);
        string jsonString;

        // The JSON keys come from these lower-case member names as written. The OS name and
        // version come from the local machine through ComputerInfo in
        // Microsoft.VisualBasic.Devices, and the device reference is the POS reference. The action
        // joins the type and the PSP reference with " - " and drops empty parts: type "Refund"
        // with reference "ABC" gives "Refund - ABC", and with a null reference just "Refund".
        var data = new SaleToAcquirerData()
        {
            applicationInfo = new ApplicationInfo()
            {
                externalPlatform = new ExternalPlatform()
                {
                    name = "CalnoNor",
                    integrator = "ES_UC_CALVILIO"
                },
                merchantApplication = new MerchantApplication()
                {
                    name = systemEnvironment.ProductName,
                    version = systemEnvironment.ApplicationVersion
                },
                merchantDevice = new MerchantDevice()
                {

                    os = new ComputerInfo().OSFullName,
                    osVersion = new ComputerInfo().OSVersion,
                    reference = metadata.PosReference
                }
            },
            metadata = new MetadataInfo()
            {
                action = string.Join(" - ", new[] { metadata.Type, transactionData.PspReference ?? string.Empty }.Where(x => x.Length > 0))
            }
        };

        jsonString = JsonConvert.SerializeObject(data);
        // Base64 keeps the JSON as plain ASCII text inside the request field.
        return (Convert.ToBase64String(global::System.Text.Encoding.UTF8.GetBytes(jsonString)));
    }

    /// <summary>
    /// Builds a sale payment request whose header SaleID is the POS reference. The sale transaction
    /// ID is the GUID in "N" format, 32 hex digits with no hyphens. It is stamped with the current
    /// UTC time to the second in the pattern yyyy-MM-ddTHH:mm:ss, where T and Z are literal
    /// characters. The amount and currency go unchanged into AmountsReq. PaymentData is set to null
    /// here, and Refund replaces it.
    /// </summary>
    public PaymentRequest Sale(string deviceSerial, Guid transactionId, decimal amount, string currency, TransactionMetadata metadata)
    {
        return new PaymentRequest
        {
            SaleToPOIRequest = new PaymentSaleToPOIRequest
            {
                MessageHeader = CreateHeader("Payment", "Service", CardProcessorTransactionId.Create(10), deviceSerial,metadata.PosReference),
                PaymentRequest = new PaymentRequestData
                {
                    SaleData = new SaleData()
                    {
                        SaleToAcquirerData = GeAcquirerData(metadata),
                        SaleTransactionID = new TransactionId()
                        {
                            TimeStamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                            TransactionID = transactionId.ToString("N")
                        }
                    },
                    PaymentTransaction = new PaymentTransaction()
                    {
                        AmountsReq = new AmountsReq()
                        {
                            Currency = currency,
                            RequestedAmount = amount
                        }
                    },
                    PaymentData = null
                }
            }
        };
    }

    /// <summary>
    /// Builds a print job with one text item per input line, each left-aligned, bold and flagged as
    /// ending its line; an empty array gives an empty OutputText. OutputXHTML stays null. The
    /// header uses category "Print", class "Device" and SaleID "AgoraServer".
    /// </summary>
    public PrintRequest PrintText(string deviceSerial, string[] lines)
    {
        return new PrintRequest
        {
            SaleToPOIRequest = new PrintSaleToPOIRequest
            {
                MessageHeader = CreateHeader("Print", "Device", CardProcessorTransactionId.Create(10), deviceSerial, "AgoraServer"),
                PrintRequest = new PrintRequestData
                {
                    PrintOutput = new PrintOutput
                    {
                        DocumentQualifier = "Document",
                        ResponseMode = "PrintEnd",
                        OutputContent = new OutputContent
                        {
                            OutputFormat = "Text",
                            OutputText = lines.Select(line => new OutputTextItem
                            {
                                Alignment = "Left",
                                CharacterStyle = "Bold",
                                Text = line,
                                EndOfLineFlag = true
                            }).ToArray()
                        }
                    }
                }
            }
        };
    }

    /// <summary>
    /// Prints a PNG given as Base64. The PNG is placed in an XHTML img element as a data URI, and
    /// the UTF-8 bytes of that whole document are Base64-encoded again, so the image data is
    /// encoded twice. OutputText stays null.
    /// </summary>
    public PrintRequest PrintImage(string deviceSerial, string base64Image)
    {
        return new PrintRequest
        {
            SaleToPOIRequest = new PrintSaleToPOIRequest
            {
                MessageHeader = CreateHeader("Print", "Device", CardProcessorTransactionId.Create(10), deviceSerial, "AgoraServer"),
                PrintRequest = new PrintRequestData
                {
                    PrintOutput = new PrintOutput
                    {
                        DocumentQualifier = "Document",
                        ResponseMode = "PrintEnd",
                        OutputContent = new OutputContent
                        {
                            OutputFormat = "XHTML",
                            OutputXHTML = Convert.ToBase64String(global::System.Text.Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><img src=\"data:image/png;base64, " + base64Image + "\"/>"))
                        }
                    }
                }
            }
        };
    }

    /// <summary>
    /// A refund is a sale request whose PaymentData has PaymentType "Refund". Math.Abs makes the
    /// amount positive, so −12.50 and 12.50 both send 12.50. Everything else comes from Sale,
    /// including the acquirer data, whose action starts with the metadata type.
    /// </summary>
    public PaymentRequest Refund(string deviceSerial, Guid transactionId, decimal amount, string currency, TransactionMetadata metadata)
    {
        var request = Sale(deviceSerial, transactionId, Math.Abs(amount), currency, metadata);
        request.SaleToPOIRequest.PaymentRequest.PaymentData = new PaymentData
        {
            PaymentType = "Refund"
        };

        return request;
    }

    /// <summary>
    /// Builds an abort of an earlier message. The header reuses that message's SaleID, and the same
    /// originalReference object is placed in the request.
    /// </summary>
    public AbortPaymentRequest Abort(string deviceSerial, MessageReference originalReference)
    {
        return new AbortPaymentRequest
        {
            SaleToPOIRequest = new AbortSaleToPOIRequest
            {
                MessageHeader = CreateHeader("Abort", "Service", CardProcessorTransactionId.Create(10), deviceSerial, originalReference.SaleID),
                AbortRequest = new AbortRequest
                {
                    AbortReason = "Merchant Abort",
                    MessageReference = originalReference
                }
            }
        };
    }

    /// <summary>
    /// Builds a card-acquisition request for the given total and payment type, with
    /// TokenRequestedType "Customer". The acquisition GUID is sent in "N" format with a UTC
    /// timestamp, as in Sale. No acquirer data is attached, so SaleToAcquirerData keeps the empty
    /// default of CardAcquistionSaleData.
    /// </summary>
    public AcquisitionRequest Acquisition(string deviceSerial, decimal amount, string paymentType, Guid acquisitionId)
    {
        return new AcquisitionRequest
        {
            SaleToPOIRequest = new CardAcquisitionSaleToPOIRequest
            {
                MessageHeader = CreateHeader("CardAcquisition", "Service", CardProcessorTransactionId.Create(10), deviceSerial, "AgoraServer"),
                CardAcquisitionRequest = new CardAcquisitionRequest
                {
                    SaleData = new CardAcquistionSaleData()
                    {
                        TokenRequestedType = "Customer",
                        SaleTransactionID = new TransactionId()
                        {
                            TimeStamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                            TransactionID = acquisitionId.ToString("N")
                        }
                    },
                    CardAcquisitionTransaction = new CardAcquisitionTransaction
                    {
                        TotalAmount = amount,
                        PaymentType = paymentType
                    }
                }
            }
        };
    }

    /// <summary>
    /// Cancels an acquisition through an EnableService request with TransactionAction
    /// "AbortTransaction". The customer display receives both a predefined-content ReferenceID and
    /// a single text item holding the message.
    /// </summary>
    public AbortAcquisitionRequest AbortAcquisition(
        string deviceSerial,
        string message,
        string referenceId)
    {
        return new AbortAcquisitionRequest
        {
            SaleToPOIRequest = new AbortAcquisitionSaleToPOIRequest
            {
                MessageHeader = CreateHeader("EnableService", "Service", CardProcessorTransactionId.Create(10), deviceSerial, "AgoraServer"),
                EnableServiceRequest = new EnableServiceRequest
                {
                    TransactionAction = "AbortTransaction",
                    DisplayOutput = new DisplayMessage
                    {
                        Device = "CustomerDisplay",
                        InfoQualify = "Display",
                        OutputContent = new DisplayContent
                        {
                            PredefinedContent = new PredefinedContent
                            {
                                ReferenceID = referenceId
                            },
                            OutputFormat = "Text",
                            OutputText =
                            [
                                new DisplayTextItem
                                {
                                    Text = message
                                }
                            ]
                        }
                    }
                }
            }
        };
    }

    /// <summary>
    /// Builds a reversal of an earlier transaction, identified by the given PSP reference as
    /// TransactionID and the timestamp exactly as passed in. The reason is fixed to
    /// "MerchantCancel". Unlike Refund, it sends no amount, currency or acquirer data.
    /// </summary>
    public ReferencedRefundRequest ReferencedRefund(
        string deviceSerial,
        string timeStamp,
        string pspReference)
    {
        return new ReferencedRefundRequest
        {
            SaleToPOIRequest = new ReferendedRefundSaleToPOIRequest
            {
                MessageHeader = CreateHeader("Reversal", "Service", CardProcessorTransactionId.Create(10), deviceSerial, "AgoraServer"),
                ReversalRequest = new ReversalRequest()
                {
                    OriginalPOITransaction = new OriginalPOITransaction()
                    {
                        POITransactionID = new POITransactionID()
                        {
                            TimeStamp = timeStamp,
                            TransactionID = pspReference,
                        }
                    },
                    ReversalReason = "MerchantCancel",
                }
            }
        };
    }

    /// <summary>
    /// Asks for the status of the message named by originalReference, with ReceiptReprintFlag set
    /// and "CustomerReceipt" as the only document qualifier; the header reuses that reference's
    /// SaleID.
    /// </summary>
    public StatusRequest Status(string deviceSerial, MessageReference originalReference)
    {
        return new StatusRequest
        {
            SaleToPOIRequest = new StatusSaleToPOIRequest
            {
                MessageHeader = CreateHeader("TransactionStatus", "Service", CardProcessorTransactionId.Create(10), deviceSerial, originalReference.SaleID),
                TransactionStatusRequest = new TransactionStatusRequest
                {
                    ReceiptReprintFlag = true,
                    DocumentQualifier = ["CustomerReceipt"],
                    MessageReference = originalReference
                }
            }
        };
    }
}
