/*
 * Drives a card pin pad through an IRedsysOperation object to take card payments and refunds,
 * reporting progress and the final outcome back to a TransactionRequest. Connect must run first:
 * it loads settings, picks the test or production operation object, initialises it and registers
 * one fixed event callback. A sale starts the terminal operation and then pumps the UI loop until
 * an event handler installed for that sale reports the end. A refund instead runs one call on a
 * pool thread and waits for it. Both paths parse the XML response into a success DTO or a
 * localized failure text.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys
{
	/// <summary>
	/// Instances keep connection state in redsysOperation and currentEventHandler. Only one
	/// operation can be in flight at a time, because a sale replaces the single currentEventHandler
	/// slot.
	/// </summary>
	public class RedsysPinPad : IPinpad
	{
        /// <summary>
        /// Read again on every Connect, so a reconnect picks up changed settings.
        /// </summary>
        private readonly ICardProcessorSettingsStore settingsLoader;
        private readonly ILog log;

        // "Pinneado" para evitar GC de nuestra función
        private delegate void RedsysEventHandler(int eventId);
        /// <summary>
        /// Created once in the constructor and passed to fnDLLFuncionEvento on each Connect, so the
        /// registered callback is the same object for the lifetime of the instance.
        /// </summary>
        private readonly RedsysEventHandler pinnedEventHandler;

        /// <summary>
        /// Per-sale handler that OnEvent forwards to. It is null outside ProcessSale, so events
        /// arriving between operations are dropped.
        /// </summary>
        private RedsysEventHandler currentEventHandler;

        public RedsysPinPad(ICardProcessorSettingsStore settingsLoader, ILog log)
        {
            this.settingsLoader = settingsLoader;
            this.log = log;
            this.pinnedEventHandler = OnEvent;
        }

        /// <summary>
        /// Reads the four settings by their fixed keys each time it is called; no values are
        /// cached.
        /// </summary>
        private static RedsysPinPadSettings LoadPinPandSettings(ICardProcessorSettingsStore settingsLoader)
        {
            CardProcessorSettings settings = settingsLoader.GetSettings();
            return new RedsysPinPadSettings
            {
                Environment = settings["redsys.tpvpc.environment"],
                BusinessCode = settings["redsys.tpvpc.business-code"],
                SignatureKey = settings["redsys.tpvpc.signature-key"],
                TerminalCode = settings["redsys.tpvpc.terminal-code"]
            };
        }

        /// <summary>
        /// Must be called before ProcessSale, ProcessRefund or Disconnect, because redsysOperation
        /// is only assigned here. HandleTransactionError also calls it again to re-initialise after
        /// a lost connection.
        /// </summary>
        public void Connect()
		{
            RedsysPinPadSettings settings = LoadPinPandSettings(settingsLoader);

            // The assert guarantees that exactly one of the two branches below assigns
            // redsysOperation.
            Check.Assert(settings.Environment.IsIn("test", "production"), "El entorno de ejecución debe ser 'test' o 'production'");

            // Each call creates a new environment object and replaces any previous one.
            if (settings.Environment == "test")
            {
                redsysOperation = new TestEnvironment();
            }

            if (settings.Environment == "production")
            {
                redsysOperation = new ProductionEnvironment();
            }

            // The empty strings fill the last two arguments. Any nonzero return makes
            // CheckInitReturnCode throw before the event callback is registered.
            CheckInitReturnCode(redsysOperation.fnDllIniTpvpcLatente(settings.BusinessCode, settings.TerminalCode, settings.SignatureKey, "", ""));
            // The callback is registered after a successful init. A nonzero result throws through
            // CheckResult, with the localized operation name in the message.
            CheckResult(redsysOperation.fnDLLFuncionEvento(pinnedEventHandler), Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_REGISTER_EVENT_HANDLER));
        }

        /// <summary>
        /// Fixed trampoline between the library callback and the current per-sale handler.
        /// </summary>
        private void OnEvent(int eventId)
        {
            if (currentEventHandler != null)
            {
                currentEventHandler(eventId);
            }
        }

        /// <summary>
        /// Assumes Connect has already assigned redsysOperation. The return value of the stop call
        /// is not checked.
        /// </summary>
        public void Disconnect()
        {
            redsysOperation.fnDllParaTpvpcLatente();
        }

        /// <summary>
        /// Assigned only in Connect. Every terminal call in this class goes through it.
        /// </summary>
        private IRedsysOperation redsysOperation;

        /// <summary>
        /// Starts a pin pad payment and blocks the caller until an end or error event arrives or
        /// the request is cancelled. Results reach the request through OnSuccess or OnFailure
        /// inside HandleResponse, not through a return value.
        /// </summary>
        public void ProcessSale(TransactionRequest request)
        {
            Check.Require(request.Amount > 0, "La cantidad a pagar debe ser mayor que cero");

            // The same id is sent to the terminal, written to the logs and stored in the resulting
            // DTO.
            var txId = CardProcessorTransactionId.Create(20);
            if (log.IsDebugEnabled) log.DebugFormat("Iniciando cobro {0} de {1:c}", txId, request.Amount);

            try
            {
                // Both locals are captured by the handler below. That is how an event callback
                // tells the polling loop to stop and hands it any exception.
                bool completed = false;
                Exception thrownException = null;

                // Installed before the operation starts, so no early event is missed.
                currentEventHandler = new RedsysEventHandler(delegate (int idEvento)
                {
                    try
                    {
                        // The builder's capacity is the buffer size passed to fnDllGetResultOper,
                        // so the result text must fit in 100000 characters.
                        StringBuilder response = new StringBuilder(100000);
                        log.Info("Redsys: Evento recibido: {0}".F(idEvento));
                        switch (idEvento)
                        {
                            case 1: // TPV_LECT_TARJ: Esperando lectura de la tarjeta
                                request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_FOLLOW_PINPAD_INSTRUCTIONS));
                                break;

                            case 2: // TPV_OK_REENVIO: Llaves Actualizadas Correctamente (solo en cierre)
                                request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_REFRESS_KEYS_OK));
                                break;

                            case 3: // TPV_FIN_OPERACION: Operación Finalizada
                                request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_TRANSACTION_ENDED));

                                // The end event (3) and the error event (5) follow the same path:
                                // fetch the result XML, throw on a bad return code, then let
                                // HandleResponse decide between success and failure.
                                int result = redsysOperation.fnDllGetResultOper(response, response.Capacity);
                                log.InfoFormat("Completado cobro {0} con código de retorno {1} y respuesta: '{2}'", txId, result, response);
                                CheckOperReturnCode(result);
                                HandleResponse(request, response, txId);
                                completed = true;
                                break;

                            case 4: // TPV_TARJ_OK: Tarjeta leída correctamente
                                request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PROPERLY_READ));
                                break;

                            case 5: // TPV_ERROR: Error en la operación
                                request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_TRANSACTION_ERROR));

                                int result2 = redsysOperation.fnDllGetResultOper(response, response.Capacity);
                                log.InfoFormat("Completado cobro {0} con código de retorno {1} y respuesta: '{2}'", txId, result2, response);
                                CheckOperReturnCode(result2);
                                HandleResponse(request, response, txId);
                                completed = true;
                                break;

                            case 6: // TPV_DET_CTA: Tarjeta de moneda extranjera
                                request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_FOREIGN_CURRENCY));
                                break;

                            case 7: // TPV_CANCelar_opcion_nopago: Operación en curso. Defina la opción de pago
                                request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_TRANSACTION_IN_PROGRESS_WITH_OPTION_PAYMENT));
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions are not thrown inside the callback. They are parked here and
                        // rethrown on the calling thread after the loop ends, and the loop is
                        // stopped at the same time.
                        thrownException = e;
                        completed = true;
                    }
                });

                // The amount is sent as a string with two decimals and a dot, for example 12.5
                // becomes "12.50". A failing start throws here, and the finally block still clears
                // the handler.
                CheckOperReturnCode(redsysOperation.fnDllOperPinPadExt(request.Amount.ToString("F2", CultureInfo.InvariantCulture), txId, "PAGO"));

                // Polls every 50 ms and keeps the UI message queue pumping while waiting. It ends
                // only when an end or error event, a handler exception or a cancellation sets
                // completed.
                while (!completed)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);

                    // On cancellation the terminal is told to cancel. A nonzero reply throws;
                    // otherwise the loop ends without OnSuccess or OnFailure being called from
                    // here.
                    if (request.IsCancelled())
                    {
                        CheckResult(redsysOperation.fnDllCancelaOperPinPad(), Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CANCEL_OPERATION));
                        completed = true;
                    }
                }

                // Rethrows any failure captured in the event handler, such as a bad return code or
                // unparsable XML.
                if (thrownException != null)
                    throw thrownException;
            }
            finally
            {
                // Runs on every exit path, including exceptions, so late events from this sale
                // never reach a stale handler.
                currentEventHandler = null;
            }
        }

        /// <summary>
        /// Zero means success. Any other value throws with the code as text in both code fields,
        /// for example -3 becomes "-3" and the message reads "Error al " plus the operation text.
        /// </summary>
        private void CheckResult(int result, string operation)
        {
            if (result != 0)
                throw new CardProcessorException(result.ToString(), result.ToString(), "Error al {0}".F(operation));
        }

        /// <summary>
        /// Issues a refund and blocks until the terminal call returns. The caller passes a negative
        /// amount, which is negated, so -15.30 is sent as "15.30".
        /// </summary>
        public void ProcessRefund(TransactionRequest request)
        {
            // A zero or positive amount fails this precondition before any terminal call is made.
            Check.Require(request.Amount < 0, "Las capas superiores deberían pasarnos el amount en negativo");
            var amount = -request.Amount;

            var txId = CardProcessorTransactionId.Create(20);
            if (log.IsDebugEnabled) log.DebugFormat("Iniciando devolución {0} de {1:c}", txId, request.Amount);
            var response = new StringBuilder(100000);

            bool completed = false;
            int result = 0;
            Exception thrownException = null;

            // A non-empty RelatedTransactionXmlDetails marks a refund that references an earlier
            // card transaction.
            var isReferencedRefund = !string.IsNullOrEmpty(request.Metadadata.RelatedTransactionXmlDetails);
            // In the referenced case the stored XML of the original transaction provides the
            // amount, order and RtsId. The request's own amount is then not sent to the terminal.
            var relatedTransactionData = isReferencedRefund ? XmlSerializer<RedsysCardTransactionData>.Deserialize(request.Metadadata.RelatedTransactionXmlDetails) : new RedsysCardTransactionData();

            // The terminal call blocks and fills response directly, so it runs on a pool thread
            // while the calling thread keeps pumping UI messages.
            ThreadPool.QueueUserWorkItem((_) =>
            {
                try
                {
                // The two branches use different terminal functions. Both write the result XML
                // into response, up to its capacity.
                result = isReferencedRefund ?
                    redsysOperation.fnDllComContableTrj(
                        relatedTransactionData.Result.Amount.ToString("F2", CultureInfo.InvariantCulture),
                        txId,
                        relatedTransactionData.Result.Order,
                        relatedTransactionData.Result.RtsId,
                        response,
                        response.Capacity):

                    redsysOperation.fnDllDevSinOrigTrj(
                        amount.ToString("F2", CultureInfo.InvariantCulture),
                        txId,
                        response,
                        response.Capacity);

                }
                catch (Exception e)
                {
                    // Exceptions cannot escape the pool thread safely, so they are stored here and
                    // rethrown on the calling thread after the loop ends.
                    thrownException = e;
                }

                // Set after the try/catch, so the wait loop ends whether the call returned or
                // threw.
                completed = true;
            });

            // Unlike ProcessSale, nothing here can abort the operation. The loop waits only for
            // the pool thread to finish.
            while (!completed)
            {
                Thread.Sleep(50);
                Application.DoEvents();

                // Cancelling only shows a message asking the user to cancel on the pin pad. The
                // message is repeated on each poll while the request stays cancelled.
                if (request.IsCancelled())
                {
                    request.Report(Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPERATION_MUST_BE_CANCELLED_FROM_PINPAD));
                }
            }

            // Exceptions from the pool thread surface here on the calling thread, before the
            // return code is checked.
            if (thrownException != null)
                throw thrownException;

            log.InfoFormat("Completada devolución {0} con código de retorno {1} y respuesta: '{2}'", txId, result, response);
            // A nonzero code throws before the response is parsed, so HandleResponse only sees
            // output from successful calls.
            CheckOperReturnCode(result);
            HandleResponse(request, response, txId);
        }

        /// <summary>
        /// Sends the response to the error branch when a "codigo" element exists anywhere in the
        /// document, and to the result branch otherwise. XDocument.Parse throws on empty or
        /// malformed text, and SingleOrDefault throws if there is more than one "codigo".
        /// </summary>
        private void HandleResponse(TransactionRequest request, StringBuilder response, string txId)
        {
            var responseDoc = XDocument.Parse(response.ToString());

            XElement errorCodeElement = responseDoc.Descendants("codigo").SingleOrDefault();
            if (errorCodeElement != null)
            {
                HandleTransactionError(request, responseDoc, errorCodeElement);
                return;
            }

            HandleTransactionResult(request, responseDoc, txId);
        }

        /// <summary>
        /// A transaction is approved only when "estado" is "F" and "resultado" is "Autorizada". A
        /// missing element reads as "", which counts as a denial.
        /// </summary>
        private static void HandleTransactionResult(TransactionRequest request, XDocument responseDoc, string txId)
        {
            string state = responseDoc.Descendants("estado").SingleOrDefault().ToMaybe().Convert(x => x.Value).GetValueOr("");
            string result = responseDoc.Descendants("resultado").SingleOrDefault().ToMaybe().Convert(x => x.Value).GetValueOr("");

            // RESULT DIFFERENT THAN APPROVED
            if ((state != "F") || (result != "Autorizada"))
            {
                // When a "codigoRespuesta" is present it must be a single integer. For example,
                // 116 maps through DenegationTextFromCode to the insufficient-credit text; with no
                // code the generic denial text is used.
                var denegationCodes = responseDoc.Descendants("codigoRespuesta").ToArray();
                var denegationReason = denegationCodes.Any() ? DenegationTextFromCode(int.Parse(denegationCodes.Single().Value)) : Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPERATION_DENIED);
                request.OnFailure(denegationReason);
                return;
            }

            // OPERATION SUCCESSFULLY
            request.OnSuccess(new CardTransactionDTO()
            {
                TransactionId = txId,
                XmlDetails = BuildDetails(responseDoc, txId),
                TransactionType = CardTransactionType.Redsys,
            });
        }

        /// <summary>
        /// Reports "code message" to the request. For the code in the comment below, it reconnects
        /// first and then asks the user to retry.
        /// </summary>
        private void HandleTransactionError(TransactionRequest request, XDocument responseDoc, XElement errorCodeElement)
        {
            // Falls back to the generic denial text when there is no "mensaje" element. Single
            // throws if there are several.
            var errorMessageElements = responseDoc.Descendants("mensaje").ToArray();
            var errorMessage = errorMessageElements.Any() ? errorMessageElements.Single().Value : Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPERATION_DENIED);

            //  TPV-PC_EMV0002: Tarjeta retirada antes del tiempo de proceso. Reintentar transacción.
            if (errorCodeElement.Value != "TPV-PC_EMV0002")
            {
                request.OnFailure(errorCodeElement.Value + " " + errorMessage);
                return;
            }

            // Si ha ocurrido este error hay que volver a conectar con el pin-pad
            log.Warn($"Se ha perdido la conexión con el datáfono: {errorCodeElement.Value} {errorMessage}. Se intentará volver a conectarlo.");
            // Reconnecting reloads settings, replaces redsysOperation and re-registers the
            // callback. If Connect throws, OnFailure below is not reached and the exception
            // propagates instead.
            Connect();
            request.OnFailure("Ha sido necesario restablecer la comunicación con el datáfono porque se había perdido la conexión.\r\n\r\nPor favor, vuelva a intentar la operación.");
        }

        /// <summary>
        /// Changes the parsed document in place and returns it as the XML stored in the DTO's
        /// XmlDetails.
        /// </summary>
        private static string BuildDetails(XDocument doc, string txId)
        {
            // Every element is renamed to Capitalize applied to its local name, which drops any
            // namespace. The lookups below rely on those renamed forms.
            doc.Descendants().ToList().ForEach(el => el.Name = el.Name.LocalName.Capitalize());

            // The presence of a ComunicacionContable child decides whether the record is labelled
            // a refund or a sale.
            var isRefund = doc.Root.Element("ComunicacionContable") != null;
            if (isRefund)
            {
                // Rebuilds the refund payload under a ResultadoOperacion element from the
                // descendants of ResultadoComunicacion. The transaction id is then added as
                // Factura.
                doc.Root.Element("ComunicacionContable").ReplaceWith(
                    new XElement("ResultadoOperacion", doc.Descendants("ResultadoComunicacion").Single().Descendants()));
                doc.Descendants("ResultadoOperacion").Single().Add(new XElement("Factura", txId));
            }

            // Single throws if no ResultadoOperacion exists or if there are several. TipoOp is
            // "DEVOLUCIÓN" only when ComunicacionContable was found.
            doc.Descendants("ResultadoOperacion").Single().Add(new XElement("TipoOp", isRefund ? "DEVOLUCIÓN" : "VENTA"));

            return doc.ToString();
        }

        /// <summary>
        /// Maps the init return code to an exception. Zero returns; each listed negative code gets
        /// its own localized message; any other value, including positive ones, gets the
        /// unknown-error text. Every exception shares the same description.
        /// </summary>
        private void CheckInitReturnCode(int resultCode)
        {
            string errorDescription = Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PINPAD_ERROR_DESCRIPTION);
            switch (resultCode)
            {
                case 0: return;
                case -1: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INTERNAL_ERROR_REBOOT_REQUIRED));
                case -2: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_ERROR_LOADING_XML));
                case -3: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_BUSINESS_DATA));
                case -4: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_TERMINAL_DATA));
                case -5: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_KEY_DATA));
                case -6: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_USER_DATA));
                case -7: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_USER_KEY_DATA));
                case -8: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_MODE_CONFIGURATION));
                case -9: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_BUSINESS_OR_USER_DATA));
                case -10: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_PORT_CONFIGURATION_DATA));
                case -11: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NO_VERSION_CONFIGURATION_DATA));
                case -12: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INTERNAL_ERROR));
                case -13: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_TIMEOUT));
                case -14: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CANNOT_INITIALIZE_TPV_GUI));
                case -15: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NOT_SUPPORTED_OPERATION));
                case -16: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_COMMUNICATION_PROBLEM));
                case -17: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INSUFICIENT_BUFFER_SIZE));
                case -18: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INVALID_DATA));
                case -19: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PINPAD_NOT_CONFIGURED_PROPERLY));
                case -20: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INVALID_PORT));
                case -21: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INVALID_VERSION));
                case -40: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_MUST_UPDATE));
                default: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_UNKNOWN_ERROR));
            }
        }

        /// <summary>
        /// Same pattern for operation return codes. Both -5 and -18 map to the
        /// invalid-input-parameter text, and unlisted codes become unknown errors.
        /// </summary>
        private void CheckOperReturnCode(int resultCode)
        {
            string errorDescription = Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PINPAD_ERROR_DESCRIPTION);
            switch (resultCode)
            {
                case 0: return;
                case -1: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_CONFIG_ERROR));
                case -2: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_TIMEOUT));
                case -3: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_SYSTEM_ERROR));
                case -4: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_INTERNAL_SYSTEM_ERROR));
                case -5: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_INVALID_INPUT_PARAMETER));
                case -13: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_INVALID_PARAMETER));
                case -15: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_UNSUPPORTED));
                case -17: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_INVALID_BUFFER_SIZE));
                case -18: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPER_INVALID_INPUT_PARAMETER));
                default: throw new CardProcessorException(resultCode, errorDescription, Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_UNKNOWN_ERROR));
            }
        }

        /// <summary>
        /// Turns a denial response code into localized text. Several codes share a message, for
        /// example 107 and 167, or 202, 208 and 209. 119 and any unlisted code both return the
        /// unknown-error text.
        /// </summary>
        private static string DenegationTextFromCode(int denegationCode)
        {
            switch (denegationCode)
            {
                case 101: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OUT_OF_DATE);
                case 102: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_BLOCKED);
                case 104: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPERATION_NOT_ALLOWED);
                case 106: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_EXCEDED_PIN_ATTEMPTS);
                case 107: case 167: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CONTACT_WITH_BANK);
                case 109: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INVALID_TERMINAL);
                case 110: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INVALID_IMPORT);
                case 112: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PIN_REQUIRED);
                case 114: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPRATION_NOT_SUPPORTED);
                case 116: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INSUFFICIENT_CREDIT);
                case 117: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INCORRECT_PIN);
                case 118: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NOT_REGISTERED);
                case 119: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_UNKNOWN_ERROR);
                case 120: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PROCESSOR_OPERATION_DENIED_BY_SIS);
                case 121: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CASH_ADVANCE_EXCEDED);
                case 122: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_DENIED_BY_VCA_CONTROLS);
                case 123: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_WRONG_CAUV);
                case 124: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PIN_CHANGE_IS_NEEDED);
                case 125: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CARD_NOT_EFFECTIVE);
                case 126: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PIN_BLOCK_INVALID);
                case 129: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_NOT_OPERATIVE);
                case 130: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CURRENCY_NOT_SUPPORTED);
                case 160: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CEPS_OPERATION_NOT_ENDED);
                case 161: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_MARK_NOT_ALLOWED);
                case 180: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CARD_NOT_SUPPORTED);
                case 181: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CARD_WITH_DEBIT_RESTRICTIONS);
                case 182: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CARD_WITH_CREDIT_RESTRICTIONS);
                case 183: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CARD_WIT_DEBIT_RESTRICTIONS_CREDIT_ACCOUNT);
                case 184: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_AUTENTICATION_ERROR);
                case 185: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_EMV_CONTROLS_NOT_ADAPTED);
                case 187: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_EMV_CRYPTOGRAPHY_ERROR);
                case 190: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_BANK_REFUSED_OPERATION);
                case 191: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_WRONG_EXPIRATION_DATE);
                case 192: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CASE_DATA_NOT_FOUND);
                case 193: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_EXCEDED_IMPORT);
                case 194: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_TELEPHONIC_OPERATOR_REJECTED);
                case 195: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CHIP_MANDATORY);
                case 198: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_DCC_DENIED);
                case 201: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CARD_OUT_OF_DATE);
                case 202: case 208: case 209: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_BANK_BLOCKED_CARD);
                case 204: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_OPERATION_NOT_ALLOWED_FOR_CARD_OR_TERMINAL);
                case 206: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_PIN_ATTEPTS_EXCEDED_RETAIN_CARD);
                case 207: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_SPECIAL_CONDITIONS_RETAIN);
                case 210: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_RETAIN_BY_VCA_CONTROLS);
                case 280: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_CVV_CODE_WRONG_RETAIN);
                case 290: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_DENIED_TAKE_OFF);
                case 912: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_INEXISTENT_CARD_NUMBER);
                default: return Localize.Text(Res.Msg.MSG_CARD_PROCESSOR_UNKNOWN_ERROR);
            }
        }
    }
}
