/*
 * Runs card sales and refunds against a pinpad service listening on a local TCP port. ProcessSale
 * and ProcessRefund each build a request frame from the lazily loaded settings and pass it to
 * Transact. Transact sends the frame and polls for a reply ending in ETX. If the reply carries the
 * DCC code, it acknowledges, reads a second reply and merges the two. After a successful reply it
 * sends an ACK, then hands the parsed response to ProcessTransactionResponse, which calls the
 * caller's success or failure callback.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class ClearOnePinpad : IPinpad
    {
        private readonly IFileSystem fileSystem;
        /// <summary>
        /// Settings are read from the configuration file on the first sale or refund, not in the
        /// constructor. A missing file therefore surfaces only when a transaction starts.
        /// Lazy&lt;T&gt; caches that exception and rethrows it on later accesses.
        /// </summary>
        private readonly Lazy<ClearOnePinpadSettings> clearOnePinpadSettings;

        public ClearOnePinpad(ICardProcessorSettingsStore settingsLoader, IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            clearOnePinpadSettings = new Lazy<ClearOnePinpadSettings>(() => LoadPinpadSettings(settingsLoader));
        }

        /// <summary>
        /// Only a result code of 0 counts as success here. On success the whole parsed transaction
        /// data, including any merged DCC data, is stored as XML in the DTO. Any other code passes
        /// only the code's description text to onFailure.
        /// </summary>
        private void ProcessTransactionResponse(string transactionId, PinpadResponse response, Action<CardTransactionDTO> onSuccess, Action<string> onFailure)
        {
            if (response.Code.IsSuccess)
            {
                onSuccess(new CardTransactionDTO
                {
                    TransactionId = transactionId,
                    XmlDetails = XmlSerializer<ClearOneTransactionData>.Serialize(response.Data),
                    TransactionType = CardTransactionType.ClearOne
                });
            }
            else
            {
                onFailure(response.Code.Description);
            }                
        }

        public void Connect()
        {
            
        }

        public void Disconnect()
        {
            
        }

        public void ProcessSale(TransactionRequest request)
        {
            // The ticket id is created with argument 20, matching the 20-character limit the frame
            // applies to its Ticket field. The same id is captured by the response callback so the
            // DTO reports the ticket that was sent.
            var transactionId = CardProcessorTransactionId.Create(20);

            Transact(
                new TransactionFrame
                {
                    ClearOneCustomerId = clearOnePinpadSettings.Value.Customer,
                    ClearOneShopId = clearOnePinpadSettings.Value.Shop,
                    ClearOnePosId = clearOnePinpadSettings.Value.Pos,
                    User = request.Metadadata.UserReference,
                    Ticket = transactionId,
                    NetAmount = request.Amount
                },
                request.IsCancelled,
                response => ProcessTransactionResponse(transactionId, response, request.OnSuccess, request.OnFailure),
                request.Report);
        }

        public void ProcessRefund(TransactionRequest request)
        {
            var transactionId = CardProcessorTransactionId.Create(20);

            Transact(
                new RefundFrame
                {
                    ClearOneCustomerId = clearOnePinpadSettings.Value.Customer,
                    ClearOneShopId = clearOnePinpadSettings.Value.Shop,
                    ClearOnePosId = clearOnePinpadSettings.Value.Pos,
                    User = request.Metadadata.UserReference,
                    Ticket = transactionId,
                    NetAmount = global::System.Math.Abs(request.Amount)
                },
                request.IsCancelled,
                response => ProcessTransactionResponse(transactionId, response, request.OnSuccess, request.OnFailure),
                request.Report); 
        }

        /// <summary>
        /// Blocks the calling thread from connect to final ACK and reports progress through report
        /// at each stage. If cancelled while waiting, it returns without calling processResponse,
        /// so neither onSuccess nor onFailure fires. Connection or stream errors propagate to the
        /// caller as exceptions.
        /// </summary>
        private void Transact(IFrame frame, Func<bool> cancelFunction, Action<PinpadResponse> processResponse, Action<string> report)
        {
            report(Localize.Text(Res.Msg.MSG_CARD_OPERATION_CONNECTING));

            // The client and stream are disposed on every exit path, including cancellation, which
            // closes the connection.
            using (var client = new TcpClient("localhost", clearOnePinpadSettings.Value.Port))
            {
                using (var stream = client.GetStream())
                {
                    var request = frame.ToByteArray();

                    stream.Write(request, 0, request.Length);

                    report(Localize.Text(Res.Msg.MSG_CARD_OPERATION_WAITING));

                    var responseBuffer = ReadResponse(stream, cancelFunction);

                    // Cancellation skips parsing and any acknowledgement, so the pinpad receives
                    // no ACK for this transaction.
                    if (responseBuffer.HasBeenCancelled)
                    {
                        return;
                    }

                    
                    report(Localize.Text(Res.Msg.MSG_CARD_OPERATION_RESPONSE_RECEIVED));

                    var response = PinpadResponse.Create(responseBuffer.Response.ToArray());

                    // Code 198 means the reply is an interim DCC frame rather than a final result.
                    // The pinpad expects ACK_DCC before it sends the final reply on the same
                    // stream.
                    if (response.Code.IsDCC)
                    {
                        SendDCCAck(stream, report);

                        responseBuffer = ReadResponse(stream, cancelFunction);

                        if (responseBuffer.HasBeenCancelled)
                        {
                            return;
                        }

                        // The final reply is parsed and the DCC figures from the first reply are
                        // attached to its data. The callback therefore sees both replies in one
                        // response.
                        response = PinpadResponse.Create(responseBuffer.Response.ToArray(), response.DCCData);
                    }


                    
                    // The ACK is only sent for code 0, and it is sent before processResponse runs.
                    // Failed replies are never acknowledged.
                    if (response.Code.IsSuccess)
                    {
                        SendAck(stream, report);
                    }

                    processResponse(response);
                }
            }
        }

        private void SendAck(NetworkStream stream, Action<string> report)
        {
            report(Localize.Text(Res.Msg.MSG_CARD_OPERATION_SENDING_ACK));

            var ackFrame = new AckFrame();
            
            var request = ackFrame.ToByteArray();

            stream.Write(request, 0, request.Length);
        }

        private void SendDCCAck(NetworkStream stream, Action<string> report)
        {
            report(Localize.Text(Res.Msg.MSG_CARD_OPERATION_SENDING_DCC_ACK));

            var ackFrame = new DCCAckFrame();
            
            var request = ackFrame.ToByteArray();

            stream.Write(request, 0, request.Length);
        }

        /// <summary>
        /// Polls the stream until cancelled or until a byte equal to ETX (0x03) has been received.
        /// Each pass reads at most 1024 bytes, or sleeps 10 ms when nothing is waiting.
        /// Cancellation is checked after every pass, so a cancel is noticed within about one sleep
        /// interval even while data is arriving.
        /// </summary>
        private ResponseResult ReadResponse(NetworkStream stream, Func<bool> cancelFunction)
        {
            var fullResponse = new List<byte>();

            var isReading = true;

            do
            {
                if (stream.DataAvailable)
                {
                    var dataBuffer = new byte[1024];

                    var bytesRead  = stream.Read(dataBuffer, 0, dataBuffer.Length);

                    var currentResponse = dataBuffer.Take(bytesRead);

                    fullResponse.AddRange(currentResponse);
                }
                else
                {
                    Thread.Sleep(10);
                }

                if (cancelFunction())
                {
                    return ResponseResult.Cancel();
                }

                // Reading continues while no received byte equals 3, the ETX terminator used by
                // FrameBuilder and FrameParser.
                isReading = fullResponse.All(x => x != 3);
            }
            while (isReading);

            return ResponseResult.Success(fullResponse.ToArray());
        }

        /// <summary>
        /// Reads the path of an INI-like file from the card-processor settings under the key
        /// "clearone.config-file". Each value is taken from the line right after its header. Throws
        /// ArgumentException when the file does not exist. int.Parse throws on a non-numeric value
        /// line.
        /// </summary>
        private ClearOnePinpadSettings LoadPinpadSettings(ICardProcessorSettingsStore settingsLoader)
        {
            var settings = settingsLoader.GetSettings();

            var file = settings["clearone.config-file"];

            if (!fileSystem.ExistsFile(file))
            {
                throw new ArgumentException($"No existe el fichero de configuración '{file}' de ClearOne");
            }

            // Splitting on both CR and LF and dropping empty entries makes CRLF and LF files parse
            // the same way. Trimming lets headers match exactly even with surrounding spaces.
            var fileLines = fileSystem.ReadAllText(file)
                                        .Split(new[] { '\r', '\n' })
                                        .Where(it => !string.IsNullOrEmpty(it))
                                        .Select(x => x.Trim())
                                        .ToList();
            
            // For example, the lines "[PUERTO]" followed by "8890" give port 8890. Every header
            // must appear on its own line.
            var port    = int.Parse(fileLines.ElementAt(fileLines.IndexOf("[PUERTO]")   + 1));
            var clientId = int.Parse(fileLines.ElementAt(fileLines.IndexOf("[CLIENTE]") + 1));
            var posId   = int.Parse(fileLines.ElementAt(fileLines.IndexOf("[TPV]")      + 1));
            var shopId   = int.Parse(fileLines.ElementAt(fileLines.IndexOf("[TIENDA]")   + 1));
			
            return new ClearOnePinpadSettings
            {
                Customer = clientId,
                Port = port,
                Shop = shopId,
                Pos = posId
            };            
        }

        /// <summary>
        /// Carries either the raw reply bytes or a cancellation flag from ReadResponse. A cancelled
        /// result holds an empty array rather than null.
        /// </summary>
        private class ResponseResult
        {
            public byte[] Response { get; private set; }

            public bool HasBeenCancelled { get; private set; }

            private ResponseResult()
            {
            }

            public static ResponseResult Cancel()
            {
                return new ResponseResult { HasBeenCancelled=true, Response=new byte[0] };
            }

            public static ResponseResult Success(byte[] result)
            {
                return new ResponseResult {HasBeenCancelled = false, Response = result};
            }
        }
    }
}
