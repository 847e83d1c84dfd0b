/*
 * Runs card sales, refunds and referenced refunds on a payment terminal through an HTTP JSON API,
 * and reports each outcome back through the TransactionRequest callbacks. Each operation builds a
 * message with the injected factory and posts it through ExecuteRequest. While waiting, a polling
 * loop keeps the UI responsive and checks the caller's cancellation flag. The JSON reply is then
 * parsed into AdyenTransactionData, which is serialized to XML on success. On cancellation an
 * abort is sent that points at the original message header. On an exception that the caller
 * chooses to retry, the code instead polls the transaction status using that same header
 * reference. Settings are read lazily, once, on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using log4net;
using Newtonsoft.Json;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen;

public class AgoraPayAdyenPinpad : IPinpad
{
    /// <summary>
    /// Shared by all instances, including the static ExecuteRequest. The infinite timeout means a
    /// long wait for the terminal ends only when it completes or when the cancellation check in
    /// WaitResult stops it.
    /// </summary>
    private static readonly HttpClient httpClient = Http.HttpClientFactory.Create(x => x.Timeout = Timeout.InfiniteTimeSpan, null);

    /// <summary>
    /// Lazy, so the settings store is read on the first use of Value rather than at construction.
    /// Currency falls back to "EUR" when its key is null or empty.
    /// </summary>
    private readonly Lazy<AdyenPinpadSettings> settings;
    private readonly Messages.IAdyenMessageFactory messageFactory;
    private readonly ILog log;

    public AgoraPayAdyenPinpad(Configuration.ICardProcessorSettingsStore settingsLoader, ILog log, Messages.IAdyenMessageFactory messageFactory)
    {
        this.log = log;
        this.messageFactory = messageFactory;
        settings = new(() =>
        {
            var configuration = settingsLoader.GetSettings();
            return new AdyenPinpadSettings
            {
                ApiKey = configuration["agorapay.apiKey"],
                ServiceUrl = configuration["agorapay.serviceUrl"],
                DeviceSerial = configuration["agorapay.deviceSerial"],
                Currency = string.IsNullOrEmpty(configuration["agorapay.currency"]) ? "EUR" : configuration["agorapay.currency"]
            };
        });
    }

    #region Public methods

    /// <summary>
    /// Connect and Disconnect do nothing, because every operation is a standalone HTTP POST with no
    /// connection state to open or close.
    /// </summary>
    public void Connect() { }

    public void Disconnect() { }

    public void ProcessSale(TransactionRequest request)
    {
        ProcessTransaction(request, AdyenTransactionType.Sale);
    }

    public void ProcessRefund(TransactionRequest request)
    {
        // The related transaction's XML is read back with the same
        // XmlSerializer<AdyenTransactionData> that ReportSuccess uses to write XmlDetails.
        if (request.Metadadata.IsReferencedRefund())
        {
            ProcessReferencedRefund(request, Infrastructure.System.XmlSerializer<AdyenTransactionData>.Deserialize(request.Metadadata.RelatedTransactionXmlDetails));
        }
        else
        {
            ProcessTransaction(request, AdyenTransactionType.Refund);
        }
    }

    /// <summary>
    /// Flow: optionally check that the customer presents the original card, then send a reversal
    /// that names the original transaction. The reply is handled like a normal transaction, with
    /// data built from the reply plus the original transaction's fields.
    /// </summary>
    private void ProcessReferencedRefund(TransactionRequest request, AdyenTransactionData relatedTransactionData)
    {
        request.Report(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_FOLLOW_PINPAD_INSTRUCTIONS));

        // A false from TryProcessAcquisition means it has already reported the failure or aborted
        // the terminal, so nothing else is sent.
        if (!request.Metadadata.SkipCardAcquisitionOnRefund() && !TryProcessAcquisition(request, relatedTransactionData))
        {
            return;
        }

        // The reference is "TenderReference.PspReference"; for example, "T1" and "P9" give
        // "T1.P9". The original timestamp goes into the message with it.
        var transactionReference = relatedTransactionData.TenderReference + "." + relatedTransactionData.PspReference;
        var message = messageFactory.ReferencedRefund(settings.Value.DeviceSerial, relatedTransactionData.TimeStamp, transactionReference);
        try
        {
            var (isCancelled, responseContent) = TryExecuteRequest(message, request.IsCancelled);
            if (!isCancelled)
            {
                HandleTransactionResponse<Messages.ReferencedRefundResponse>(request, responseContent, x => x.SaleToPOIResponse.ReversalResponse, response => CreateReferenceRefundTransactionData(response, relatedTransactionData));
            }
            else
            {
                // The wait was cancelled, so the terminal is told to abort the reversal message,
                // identified by its header.
                AbortTransaction(request, message.SaleToPOIRequest);
            }
        }
        catch (Exception ex)
        {
            log.Warn("No ha sido posible procesar la petición para devolver la transacción " + transactionReference, ex);
            if (request.OnAskToRetry(ex))
            {
                // The status reply is turned into data by CreateTransactionData with the
                // ReferencedRefund type. The original card's alias and amount are not carried
                // over, because the reply builds new data.
                RecoverStatusOfFailedRequest(request, AdyenTransactionType.ReferencedRefund, new Messages.Common.MessageReference
                {
                    MessageCategory = message.SaleToPOIRequest.MessageHeader.MessageCategory,
                    SaleID = message.SaleToPOIRequest.MessageHeader.SaleID,
                    ServiceID = message.SaleToPOIRequest.MessageHeader.ServiceID
                });
            }
        }
    }

    private bool TryProcessAcquisition(TransactionRequest request, AdyenTransactionData relatedTransactionData)
    {
        // Stored amounts are in cents, and the terminal takes a decimal amount: 1250 becomes
        // 12.50.
        var acquisitionRequest = messageFactory.Acquisition(settings.Value.DeviceSerial, relatedTransactionData.Amount / 100M, "Refund", Guid.NewGuid());
        var (isCancelled, responseContent) = TryExecuteRequest(acquisitionRequest, request.IsCancelled);
        // Cancelled while waiting for the card: the acquisition message itself is aborted.
        if (isCancelled)
        {
            request.Report(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_CANCEL_REFERENCED_REFUND));
            AbortTransaction(request, acquisitionRequest.SaleToPOIRequest);
            return false;
        }

        var acquisitionResponse = JsonConvert.DeserializeObject<Messages.AcquisitionResponse>(responseContent);
        var result = acquisitionResponse.SaleToPOIResponse.CardAcquisitionResponse.Response;
        if (result.Result.ToLower() != "success")
        {
            ReportFailure(request, "Acquisition", result);
            return false;
        }

        // Checked again after the card was read, because cancellation can arrive during the read.
        // The open acquisition is then closed with a declined display.
        if (request.IsCancelled())
        {
            request.Report(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_CANCEL_REFERENCED_REFUND));
            AbortAcquisition(request, Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_CANCEL_REFERENCED_REFUND), "DeclinedAnimated");
            return false;
        }

        // The alias of the presented card, decoded from the additional response, must equal the
        // stored alias exactly (ordinal, case-sensitive string equality).
        if (GetAdditionalReponse(acquisitionResponse.SaleToPOIResponse.CardAcquisitionResponse.Response).alias == relatedTransactionData.CardAlias)
        {
            // The match releases the terminal with an accepted display. Whether that release
            // succeeds decides whether the refund goes ahead.
            return AbortAcquisition(request, Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_REFERENCED_REFUND_STARTED), "AcceptedAnimated");
        }
        else
        {
            AbortAcquisition(request, Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_REFERENCED_REFUND_ORIGINAL_CARD_REQUIRED), "DeclinedAnimated");
            return false;
        }
    }

    /// <summary>
    /// Decodes the additional response in one of two ways. It first tries base64-encoded JSON. If
    /// any step throws, it treats the text as a query string: "alias=A1&amp;pspReference=P2"
    /// becomes a dictionary, then JSON, then the object.
    /// </summary>
    private static Messages.Common.AdditionalResponse GetAdditionalReponse(Messages.Common.ResponseData result)
    {
        try
        {
            return JsonConvert.DeserializeObject<Messages.Common.AdditionalResponse>(Encoding.UTF8.GetString(Convert.FromBase64String(result.AdditionalResponse)));
        }
        catch
        {
            var collection = HttpUtility.ParseQueryString(result.AdditionalResponse);
            var dictionary = new Dictionary<string, string>();
            foreach (var key in collection.AllKeys)
            {
                // Items without '=' come back under a null key and are skipped, because a
                // dictionary cannot hold a null key.
                if (key is not null)
                {
                    dictionary[key] = collection[key];
                }
            }

            return JsonConvert.DeserializeObject<Messages.Common.AdditionalResponse>(JsonConvert.SerializeObject(dictionary, Formatting.Indented));
        }
    }

    private static string GetResponseDataMessage(Messages.Common.ResponseData response)
    {
        try
        {
            var additionalResponse = JsonConvert.DeserializeObject<Messages.Common.AdditionalResponse>(Encoding.UTF8.GetString(Convert.FromBase64String(response.AdditionalResponse)));
            // The first non-empty value of refusalReason, message and "<UNKNOWN>" wins, so the
            // result is never empty.
            return new[] { additionalResponse.refusalReason, additionalResponse.message, "<UNKNOWN>" }.First(x => !string.IsNullOrEmpty(x));
        }
        catch
        {
            var collection = HttpUtility.ParseQueryString(response.AdditionalResponse);
            // Same fallback as GetAdditionalReponse: the text is read as a query string when
            // base64 JSON decoding fails.
            return new[] { collection["refusalReason"], collection["message"], "<UNKNOWN>" }.First(x => !string.IsNullOrEmpty(x));
        }
    }

    /// <summary>
    /// Closes an open card acquisition and shows the given message with a display reference. No
    /// cancellation check is passed, so it blocks until the terminal replies. It returns true only
    /// when the reply's Result is "success" (case-insensitive).
    /// </summary>
    private bool AbortAcquisition(TransactionRequest request, string message, string referenceId)
    {
        var (_, responseContent) = TryExecuteRequest(messageFactory.AbortAcquisition(settings.Value.DeviceSerial, message, referenceId));
        var abortAcquisitionResponse = JsonConvert.DeserializeObject<Messages.AbortAcquisitionResponse>(responseContent);
        var result = abortAcquisitionResponse.SaleToPOIResponse.EnableServiceResponse.Response;
        if (result.Result.ToLower() != "success")
        {
            ReportFailure(request, "Abort Acquisition", result);
            return false;
        }

        return true;
    }

    private void ProcessTransaction(TransactionRequest request, AdyenTransactionType transactionType)
    {
        // A fresh identifier per call, used by the message factory and in the failure log.
        var transactionId = Guid.NewGuid();

        var message = transactionType == AdyenTransactionType.Sale ?
            messageFactory.Sale(settings.Value.DeviceSerial, transactionId, request.Amount, settings.Value.Currency, request.Metadadata) :
            messageFactory.Refund(settings.Value.DeviceSerial, transactionId, request.Amount, settings.Value.Currency, request.Metadadata);

        request.Report(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_FOLLOW_PINPAD_INSTRUCTIONS));
        try
        {
            // When the wait is cancelled, the reply is not handled here. The cancellation check
            // after the try block sends the abort.
            var (isCancelled, responseContent) = TryExecuteRequest(message, request.IsCancelled);
            if (!isCancelled)
            {
                HandleTransactionResponse<Messages.PaymentResponse>(request, responseContent, x => x.SaleToPOIResponse.PaymentResponse, response => CreateTransactionData(response, transactionType));
            }
        }
        catch (Exception ex)
        {
            log.Warn($"No ha sido posible procesar la petición para {transactionId}", ex);
            // The caller decides whether to retry. If it declines, the method continues straight
            // to the cancellation check below.
            if (request.OnAskToRetry(ex))
            {
                RecoverStatusOfFailedRequest(request, transactionType, new Messages.Common.MessageReference
                {
                    MessageCategory = message.SaleToPOIRequest.MessageHeader.MessageCategory,
                    SaleID = message.SaleToPOIRequest.MessageHeader.SaleID,
                    ServiceID = message.SaleToPOIRequest.MessageHeader.ServiceID
                });
            }
        }

        // Runs after every path through the try block, including failures and status recovery. Any
        // cancellation seen by then aborts the original message. Otherwise the finish message is
        // shown, even after a reported failure.
        if (request.IsCancelled())
        {
            AbortTransaction(request, message.SaleToPOIRequest);
        }
        else
        {
            request.Report(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_FINISH_CARD_OPERATION));
        }
    }

    /// <summary>
    /// The reply to the abort is ignored. The send has no cancellation check, so it waits for the
    /// terminal to answer, and HTTP failures propagate to the caller.
    /// </summary>
    private void AbortTransaction(TransactionRequest request, Messages.Common.POIMessage poiMessage)
    {
        request.Report(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_CANCEL_CARD_OPERATION));

        var abortMessage = messageFactory.Abort(settings.Value.DeviceSerial, new Messages.Common.MessageReference
        {
            MessageCategory = poiMessage.MessageHeader.MessageCategory,
            SaleID = poiMessage.MessageHeader.SaleID,
            ServiceID = poiMessage.MessageHeader.ServiceID
        });
        TryExecuteRequest(abortMessage);
    }

    private void RecoverStatusOfFailedRequest(TransactionRequest request, AdyenTransactionType transactionType, Messages.Common.MessageReference originalReference)
    {
        // Repeats until a status reply is handled, the caller cancels, or the caller declines a
        // retry. Every query reuses the original message reference.
        while (!request.IsCancelled())
        {
            try
            {
                var statusMessage = messageFactory.Status(settings.Value.DeviceSerial, originalReference);
                var (isCancelled, responseContent) = TryExecuteRequest(statusMessage, request.IsCancelled);
                if (!isCancelled)
                {
                    // An "InProgress" status makes HandleTransactionStatusResponse throw. That
                    // lands in the catch below, so the caller is asked again and the status is
                    // queried again.
                    HandleTransactionStatusResponse(request, responseContent, response => CreateTransactionData(response, transactionType));
                }

                break;
            }
            catch (Exception ex)
            {
                log.Warn("Error al obtener estado para la transacción " + originalReference.SaleID, ex);
                if (!request.OnAskToRetry(ex))
                {
                    break;
                }
            }
        }
    }
    #endregion

    #region API communication related methods

    private (bool isCancelled, string responseContent) TryExecuteRequest<TRequestBody>(TRequestBody requestBody, Func<bool> isCancelled = null)
    {
        // Binds the lazily loaded URL and API key. A null isCancelled means the request is never
        // treated as cancelled.
        return ExecuteRequest(settings.Value.ServiceUrl, settings.Value.ApiKey, requestBody, isCancelled, log);
    }

    /// <summary>
    /// Blocks the calling thread while pumping Windows Forms messages. It returns (true, "") when
    /// cancelled, and (false, body) on a successful status with a non-empty body; any other outcome
    /// throws. The request and response bodies are logged.
    /// </summary>
    public static (bool isCancelled, string responseContent) ExecuteRequest<TRequestBody>(string serviceUrl, string apiKey, TRequestBody requestBody, Func<bool> isCancelled, ILog log)
    {
        isCancelled ??= () => false;

        using var cancellationTokenSource = new CancellationTokenSource();
        var requestContent = JsonConvert.SerializeObject(requestBody);
        log.InfoFormat("Iniciando operación: {0}", requestContent);
        using var requestMessage = new HttpRequestMessage(HttpMethod.Post, serviceUrl);
        requestMessage.Content = new StringContent(requestContent, Encoding.UTF8, "application/json");
        // The API key is sent in the "x-API-key" header without header-format validation.
        requestMessage.Headers.TryAddWithoutValidation("x-API-key", apiKey);

        var task = httpClient.SendAsync(requestMessage, HttpCompletionOption.ResponseContentRead, cancellationTokenSource.Token);
        WaitResult(isCancelled, task);

        // Evaluated again after waiting, so a cancellation that arrives just as the task completes
        // still discards the reply. Cancelling the token stops a send that is still in flight.
        if (isCancelled())
        {
            cancellationTokenSource.Cancel();
            return (true, string.Empty);
        }

        // Result rethrows a failed send wrapped in an AggregateException, and the callers' catch
        // blocks then offer a retry.
        using var responseMessage = task.Result;
        using var stream = responseMessage.Content.ReadAsStream();
        // The reader detects the encoding from a byte-order mark and otherwise reads the body as
        // UTF-8.
        using var reader = new StreamReader(stream, true);
        var responseContent = reader.ReadToEnd();
        log.InfoFormat("Recibiendo respuesta (Status: {0}): {1}", (int)responseMessage.StatusCode, responseContent);

        if (!responseMessage.IsSuccessStatusCode)
        {
            // A non-2xx status becomes an exception that carries the reason phrase and the body.
            throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_ADYEN_SERVER_ERROR, responseMessage.ReasonPhrase, responseContent));
        }

        if (string.IsNullOrEmpty(responseContent))
        {
            throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_EMPTY_RESPONSE));
        }

        return (false, responseContent);
    }

    private static void WaitResult(Func<bool> isCancelled, Task task)
    {
        // Polls every 250 ms until the task completes or cancellation is requested. DoEvents
        // processes pending Windows messages between polls.
        while (!isCancelled() && !task.IsCompleted)
        {
            global::System.Windows.Forms.Application.DoEvents();
            Thread.Sleep(250);
        }
    }

    /// <summary>
    /// Turns terminal replies that are not the expected response into exceptions. There are two
    /// cases: the encoded repeated-message marker, and any non-empty device event notification.
    /// </summary>
    private static void ThrowOnDeviceNotificationOrRepeatedMessage(string responseContent)
    {
        if (responseContent.Contains("message=Repeated%20DB%20Message%3a%20ServiceID"))
        {
            throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_REPEATED_MESSAGE));
        }

        // JSON is detected only by the matching first and last characters. Any other content
        // returns without throwing and is left to the caller's deserialization.
        var isJsonContent = (responseContent.StartsWith("{") && responseContent.EndsWith("}")) || (responseContent.StartsWith("[") && responseContent.EndsWith("]"));
        if (!isJsonContent)
        {
            return;
        }

        var response = JsonConvert.DeserializeObject<Messages.DeviceNotificationResponse>(responseContent);

        string GetNotificationDetails()
        {
            var notificationDetails = new StringBuilder();
            // Event details are a query string, formatted as one "key: value" line per item for
            // the error text.
            var notificationCollection = HttpUtility.ParseQueryString(response.SaleToPOIRequest.EventNotification.EventDetails);
            foreach (var key in notificationCollection.AllKeys)
            {
                notificationDetails.AppendFormat("{0}: {1}", key, notificationCollection[key]).AppendLine();
            }

            return notificationDetails.ToString();
        }

        // Each known event has its own message. An event with any other name throws the
        // unknown-notification message, with the lower-cased event name.
        if (!string.IsNullOrEmpty(response.SaleToPOIRequest.EventNotification.EventToNotify))
        {
            var details = GetNotificationDetails();
            var notification = response.SaleToPOIRequest.EventNotification.EventToNotify.ToLower();
            switch (notification)
            {
                case "shutdown": throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_SHUTDOWN, details));
                case "beginmaintenance": throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_BEGIN_MAINTENANCE, details));
                case "endmaintenance": throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_END_MAINTENANCE, details));
                case "outoforder": throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_OUT_OF_ORDER, details));
                case "initialised": throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_INITIALISED, details));
                case "reject": throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_REJECT, details));
                case "salewakeup": throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_SALE_WAKE_UP, details));
            }

            throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DEVICE_UKNOWN_NOTIFICATION, notification, details));
        }
    }

    /// <summary>
    /// The selector picks the transaction part of the typed reply. Success builds the transaction
    /// data through the supplied factory delegate and reports it. Any other Result reports a
    /// failure with the response data.
    /// </summary>
    private void HandleTransactionResponse<TResponse>(TransactionRequest request, string responseContent,
        Func<TResponse, Messages.Common.TransactionResponse> getTransactionResponse, Func<Messages.Common.TransactionResponse, AdyenTransactionData> createTransactionData)
    {
        ThrowOnDeviceNotificationOrRepeatedMessage(responseContent);
        var deserializedResponse = JsonConvert.DeserializeObject<TResponse>(responseContent);
        var transactionResponse = getTransactionResponse(deserializedResponse);
        if (transactionResponse.Response.Result.ToLower() != "success")
        {
            ReportFailure(request, "Transaction", transactionResponse.Response);
        }
        else
        {
            ReportSuccess(request, createTransactionData(transactionResponse));
        }
    }

    private void HandleTransactionStatusResponse(TransactionRequest request, string responseContent, Func<Messages.Common.TransactionResponse, AdyenTransactionData> createTransactionData)
    {
        ThrowOnDeviceNotificationOrRepeatedMessage(responseContent);

        var statusResponse = JsonConvert.DeserializeObject<Messages.StatusResponse>(responseContent);
        var result = statusResponse.SaleToPOIResponse.TransactionStatusResponse.Response;
        // The outer Result describes the status query itself. The inner payment response below
        // describes the original transaction.
        if (result.Result.ToLower() != "success")
        {
            if (result.ErrorCondition.ToLower() == "inprogress")
            {
                throw new InvalidOperationException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_ADYEN_TRANSACTION_IN_PROGRESS));
            }

            ReportFailure(request, "Transaction Status", result);
            return;
        }

        // The original payment reply is nested inside the repeated message body of the status
        // response.
        var paymentResponse = statusResponse.SaleToPOIResponse.TransactionStatusResponse.RepeatedMessageResponse.RepeatedResponseMessageBody.PaymentResponse;
        var paymentResult = paymentResponse.Response;
        if (paymentResult.Result.ToLower() != "success")
        {
            ReportFailure(request, "Transaction Status", paymentResult);
        }
        else
        {
            ReportSuccess(request, createTransactionData(paymentResponse));
        }
    }
    #endregion

    #region Response data related methods
    /// <summary>
    /// The PSP reference and timestamp come from the reversal's additional response, with the
    /// timestamp as txdate + " " + txtime. Alias, amount and contactless are copied from the
    /// original transaction. The refund's PIN flag is false and its signature is empty.
    /// </summary>
    private AdyenTransactionData CreateReferenceRefundTransactionData(Messages.Common.TransactionResponse paymentResponse, AdyenTransactionData relatedTransactionData)
    {
        var additionalParams = GetAdditionalReponse(paymentResponse.Response);
        var transaction = new AdyenTransactionData
        {
            PspReference = additionalParams.pspReference,
            TimeStamp = additionalParams.txdate + " " + additionalParams.txtime,
            CardAlias = relatedTransactionData.CardAlias,
            TenderReference = paymentResponse.POIData.POITransactionID.TransactionID.Split('.').FirstOrDefault() ?? "",
            Amount = relatedTransactionData.Amount,
            Type = AdyenTransactionType.ReferencedRefund,
            IsContactless = relatedTransactionData.IsContactless,
            PinHasBeenIntroduced = false,
            ReceiptItems = GetReceiptItems(paymentResponse),
            Signature = new Signature()
        };
        return transaction;
    }

    private AdyenTransactionData CreateTransactionData(Messages.Common.TransactionResponse paymentResponse, AdyenTransactionType transactionType)
    {
        var additionalParams = GetAdditionalReponse(paymentResponse.Response);
        var transaction = new AdyenTransactionData
        {
            Amount = (int)(paymentResponse.PaymentResult.AmountsResp.AuthorizedAmount * 100),
            CardAlias = additionalParams?.additionalData.alias,
            TenderReference = paymentResponse.POIData.POITransactionID.TransactionID.Split('.').FirstOrDefault() ?? "",
            PspReference = paymentResponse.PaymentResult.PaymentAcquirerData.AcquirerTransactionID.TransactionID,
            TimeStamp = paymentResponse.PaymentResult.PaymentAcquirerData.AcquirerTransactionID.TimeStamp,
            Type = transactionType,
            PinHasBeenIntroduced = paymentResponse.PaymentResult.AuthenticationMethod.Contains("OnlinePIN"),
            IsContactless = paymentResponse.PaymentResult.PaymentInstrumentData.CardData.EntryMode.Contains("Contactless"),
            ReceiptItems = GetReceiptItems(paymentResponse),
            Signature = GetSignature(paymentResponse)
        };
        return transaction;
    }

    /// <summary>
    /// An empty receipt list yields two localized placeholder items. Otherwise only the first
    /// receipt is used, and each output line is parsed as a query string.
    /// "name=Total&amp;value=12.50" gives Label "Total" and Text "12.50". Lines missing a name or a
    /// value are dropped.
    /// </summary>
    private static PaymentReceiptItem[] GetReceiptItems(Messages.Common.TransactionResponse response)
    {
        if (!response.PaymentReceipt.Any())
        {
            return new[]
            {
                new PaymentReceiptItem
                {
                    Label = Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_ADYEN_RESULT_LABEL),
                    Text = Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_ADYEN_RESULT_TEXT)
                },
                new PaymentReceiptItem
                {
                    Label = Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_ADYEN_DETAILS_LABEL),
                    Text = Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_ADYEN_DETAILS_TEXT)
                }
            };
        }

        return response.PaymentReceipt.First().OutputContent.OutputText.Select(x => HttpUtility.ParseQueryString(x.Text)).Where(x => !string.IsNullOrEmpty(x["name"]) && !string.IsNullOrEmpty(x["value"])).Select(x =>
                new PaymentReceiptItem
                {
                    Label = x["name"],
                    Text = x["value"]
                }).ToArray();
    }

    /// <summary>
    /// An empty signature is returned when no points were captured. Otherwise the area size and
    /// point coordinates are parsed from hex strings, so "1F4" gives 500.
    /// </summary>
    private static Signature GetSignature(Messages.Common.TransactionResponse response)
    {
        if (!response.PaymentResult.CapturedSignature.SignaturePoint.Any())
        {
            return new Signature();
        }

        return new Signature
        {
            Height = int.Parse(response.PaymentResult.CapturedSignature.AreaSize.Y, global::System.Globalization.NumberStyles.HexNumber),
            Width = int.Parse(response.PaymentResult.CapturedSignature.AreaSize.X, global::System.Globalization.NumberStyles.HexNumber),
            Points = response.PaymentResult.CapturedSignature.SignaturePoint.Select(p => new Point
            {
                X = int.Parse(p.X, global::System.Globalization.NumberStyles.HexNumber),
                Y = int.Parse(p.Y, global::System.Globalization.NumberStyles.HexNumber)
            }).ToArray()
        };
    }
    #endregion

    #region Result reporting methods

    /// <summary>
    /// The PSP reference becomes the transaction ID, and the whole AdyenTransactionData is stored
    /// as XML details.
    /// </summary>
    private static void ReportSuccess(TransactionRequest request, AdyenTransactionData adyenTransactionData)
    {
        request.OnSuccess(new Bus.Sales.Tickets.DTOs.CardTransactionDTO
        {
            TransactionId = adyenTransactionData.PspReference,
            TransactionType = Common.Ordering.CardTransactionType.Adyen,
            XmlDetails = Infrastructure.System.XmlSerializer<AdyenTransactionData>.Serialize(adyenTransactionData)
        });
    }

    /// <summary>
    /// Logs the raw result, then passes to OnFailure a localized message with the operation type,
    /// the result, the error condition and the readable reason from GetResponseDataMessage.
    /// </summary>
    private void ReportFailure(TransactionRequest request, string operationType, Messages.Common.ResponseData result)
    {
        log.WarnFormat("No se ha podido completar la operación {0} con Adyen. Result: {1}. ErrorCondition: {2}. AdditionalResponse: {3}",
            operationType, result, result.ErrorCondition, result.AdditionalResponse);

        request.OnFailure(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_CANNOT_COMPLETE_ADYEN_OPERATION, operationType, result.Result, result.ErrorCondition, GetResponseDataMessage(result)));
    }
    #endregion
}
