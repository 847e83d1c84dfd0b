/*
 * Wraps a cash-handling device's HTTPS web service: each public method builds an anonymous
 * parameter object and hands it to InvokeWebService, which turns its properties into a GET query
 * string, sends it with one shared HttpClient and returns the "response" JSON object. Operations
 * follow a fixed pattern. A Start method calls startOperation and returns the device's operation
 * id through an out parameter. Later calls such as AcknowledgeOperation, AskOperation,
 * CompleteOperation, CancelOperation, FinishMoveToCassettes and SetOperationImported need that
 * same id. Every transport, status or device error reaches callers as a CashControlException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashDroWS.API
{
    public class CashDroAPI
    {
        /// <summary>
        /// String codes sent verbatim as the operationtype argument of the finishOperation command.
        /// </summary>
        private static class FinishOperationType
        {
            public const string COMPLETE                    = "1";
            public const string CANCEL                      = "2";
            public const string CANCEL_MOVE_TO_CASSETTES    = "3";
            public const string COMPLETE_MOVE_TO_CASSETTES  = "4";
        }
        /// <summary>
        /// String codes sent as the operationtype argument of startOperation; StartOperation's
        /// callers pick one per public Start method.
        /// </summary>
        private static class Operation
        {
            public const string REFUND                  = "3";
            public const string SALE                    = "4";
            public const string MOVE_TO_CASSETTES       = "8";
            public const string REMOVE_BILL_CASSETTE    = "10";
            public const string REMOVE_COIN_CASSETTE    = "11";
            public const string ADD_CHANGE              = "16";
        }

        /// <summary>
        /// A reply counts as successful only when its errorMessage equals this exact string under
        /// an ordinal comparison.
        /// </summary>
        private const string ERROR_NONE = "none";
        private static readonly ILog                  LOG        = LogManager.GetLogger(typeof(CashDroAPI));
        /// <summary>
        /// Static, so every instance and every device address reuses one client and its
        /// connections.
        /// </summary>
        private static readonly HttpClient            httpClient = HttpClientFactory.Create(null, handler =>
        {
            handler.ServerCertificateCustomValidationCallback = (_, _, _, _) => true;
        });

        private readonly string ip;
        private readonly string user;
        private readonly string password;

        public CashDroAPI(string ip, string user, string password)
        {
            this.ip = ip;
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// The query already starts with "?" and the credentials, which is why InvokeWebService
        /// appends every argument, including the operation name, with a leading "&amp;".
        /// </summary>
        private string      WebServiceUrl               => $"https://{ip}/Cashdro3WS/index3.php?name={user}&password={password}";
        public  string      AdvancedOptionsUrl          => $"https://{ip}/Cashdro3Web/index.html#/menu?username={user}&password={password}";

        public string   SplashWebUrl => "https://" + ip + "/Cashdro3Web/index.html#/splash/true";

        /// <summary>
        /// Builds a web page address for an operation started with StartMoveToCassettes, carrying
        /// the same credentials as the other URLs.
        /// </summary>
        public string MoveToCassettesUrl(string operationId)
        {
            return $"https://{ip}/Cashdro3Web/#/unload/{operationId}/false?username={user}&password={password}";
        }

        /// <summary>
        /// Inicia una venta a realizar con el CashDro
        /// </summary>
        /// <param name="amount">Precio a pagar por la venta</param>
        /// <param name="operationId">Identificador de la operación generada</param>
        public void StartSale(decimal amount, out string operationId)
        {
            // The amount goes through Currency.ToCents. Because operationdata is typed object,
            // InvokeWebService sends it as JSON, e.g. operationdata={"totalamount":...}.
            StartOperation(Operation.SALE, out operationId, new
            {
                totalamount = Currency.ToCents(amount)
            });
        }

        /// <summary>
        /// Inicia un reembolso a realizar con el CashDro
        /// </summary>
        /// <param name="amount">Importe a devolver</param>
        /// <param name="operationId">Identificador de la operación generada</param>
        public void StartRefund(decimal amount, out string operationId)
        {
            StartOperation(Operation.REFUND, out operationId, new
            {
                totalamount = Currency.ToCents(amount)
            });
        }

        /// <summary>
        /// Inicia un reembolso a realizar seleccionando las denominaciones de billetes y monedas a devolver en el propio cashdro
        /// </summary>
        /// <param name="pieces">Colección con un número y denominación de monedas y billetes</param>
        public void StartRefund(IEnumerable<(decimal Denomination, int Amount)> pieces, out string operationId)
        {
            // Entries with Amount zero or below are dropped before sending. For example, (0.50, 3)
            // and (20, 0) produce a single piecesdispensed entry with cant 3, its denomination
            // from Currency.ToCents and bill from CurrencyLevel.IsDenominationBill.
            StartOperation(Operation.REFUND, out operationId, new
            {
                config = new
                {
                    piecesdispensed = pieces
                        .Where(x => x.Amount > 0)
                        .Select(x => new
                        {
                            denomination    = Currency.ToCents(x.Denomination),
                            cant            = x.Amount,
                            bill            = CurrencyLevel.IsDenominationBill(x.Denomination)
                        })
                        .ToArray()
                }
            });
        }

        /// <summary>
        /// Indica al CashDro que se ha finalizado la actividad en curso (venta, reembolso...)
        /// </summary>
        /// <param name="operationId">Identificador de la operación</param>
        public void CompleteOperation(string operationId)
        {
            // The id must come from one of the Start methods; the device closes that operation
            // with the COMPLETE code.
            InvokeWebService("finishOperation", new
            {
                operationtype   = FinishOperationType.COMPLETE,
                operationid     = operationId
            });
        }

        /// <summary>
        /// Indica al CashDro que se ha cancelado la actividad en curso (venta, reembolso...)
        /// </summary>
        /// <param name="operationId">Identificador de la operación</param>
        public void CancelOperation(string operationId)
        {
            InvokeWebService("finishOperation", new
            {
                operationtype   = FinishOperationType.CANCEL,
                operationid     = operationId
            });
        }

        /// <summary>
        /// Comprueba si el CashDro se encuentra en un estado válido para ejecutar operaciones
        /// </summary>
        /// <returns>Booleano que indica si el CashDro está disponible para realizar operaciones</returns>
        public bool IsDeviceOk()
        {
            // The diagnosis reply is read dynamically; the device is treated as usable only when
            // operation.WithError is false.
            dynamic diagnosis = InvokeWebService("getDiagnosis", null);
            return !(bool)diagnosis.operation.WithError;
        }

        /// <summary>
        /// Comprueba si el weservice está activo o no
        /// </summary>
        public void CheckConnection()
        {
            // Nothing is read from the reply. Success means the request got through, and any
            // failure surfaces as the CashControlException thrown by InvokeWebService.
            InvokeWebService("doTest");
        }

        /// <summary>
        /// Inicia las instrucciones para añadir fondos al cashdro
        /// </summary>
        public void StartAddChange(out string operationId)
        {
            StartOperation(Operation.ADD_CHANGE, out operationId);
        }

        /// <summary>
        /// Inicia movimiento de monedas/billetes de los contenedores a los cassetes
        /// </summary>
        public void StartMoveToCassettes(out string operationId)
        {
            StartOperation(Operation.MOVE_TO_CASSETTES, out operationId);
        }

        /// <summary>
        /// Completa la operación de transferencia de todo el dinero a los cassetes
        /// </summary>
        /// <param name="operationId">Identificador de la operación actual</param>
        public void FinishMoveToCassettes(string operationId)
        {
            // The levels are fetched right before finishing so the amounts reflect the device's
            // current state. For each denomination the count to move is RecyclerLevel minus
            // DepositLevel, and only positive results are sent. For example, recycler 12 and
            // deposit 4 send nivel 8, while recycler 3 and deposit 3 is skipped. The denomination
            // is sent in cents as a string, e.g. 2.00 becomes "200", and bill is "true" for
            // denominations of 5 or more.
            var currencyLevels = GetCurrencyLevels();
            // The deviceid argument is always sent as an empty values array.
            InvokeWebService("finishOperation", new
            {
                operationid = operationId,
                operationtype = FinishOperationType.COMPLETE_MOVE_TO_CASSETTES,
                operationdata = new
                {
                    deviceid = new
                    {
                        values = Array.Empty<int>()
                    },
                    pieces = new
                    {
                        values = currencyLevels.Select(x => new
                        {
                            denomination = ((int)(x.Denomination * 100)).ToString(),
                            bill = x.Denomination >= 5 ? "true" : "false",
                            nivel = x.RecyclerLevel - x.DepositLevel
                        })
                        .Where(x => x.nivel > 0)
                        .ToArray()
                    }
                }
            });
        }

        /// <summary>
        /// Inicia el evento de extracción de los cassetes de los BILLETES
        /// </summary>
        public void StartRemoveBillCassette(out string operationId)
        {
            StartOperation(Operation.REMOVE_BILL_CASSETTE, out operationId);
        }

        /// <summary>
        /// Inicia el evento de extracción de los cassetes de las MONEDAS
        /// </summary>
        public void StartRemoveCoinCassette(out string operationId)
        {
            StartOperation(Operation.REMOVE_COIN_CASSETTE, out operationId);
        }

        /// <summary>
        /// Queries pieces for the fixed currency "EUR" with the shown Client and Activeonly
        /// arguments, then builds one CurrencyLevel per element of operation.pieces.
        /// </summary>
        public CurrencyLevel[] GetCurrencyLevels()
        {
            dynamic pieces = InvokeWebService("getPiecesCurrency", new
            {
                Currency    = "EUR",
                Client      = 0,
                Activeonly  = 1
            });

            // The device reports denomination values in cents, so dividing by 100 turns 200 into
            // 2.00. State is cast straight to LevelStatus, so its numbers must match that enum.
            return ((IEnumerable<dynamic>)(JArray)pieces.operation.pieces).Select(piece => new CurrencyLevel
            {
                Denomination   = (decimal)piece.Value / 100,
                CassetteLevel  = (int)piece.LevelCasete,
                RecyclerLevel  = (int)piece.LevelRecycler,
                MinLevel       = (int)piece.MinLevel,
                MaxLevel       = (int)piece.MaxLevel,
                DepositLevel   = (int)piece.DepositLevel,
                Status         = (CurrencyLevel.LevelStatus)(int)piece.State,
            }).ToArray();
        }

        /// <summary>
        /// Each call makes a fresh getPiecesCurrency request and sums every level's TotalAmount.
        /// </summary>
        public decimal GetTotalAmount()
        {
            return GetCurrencyLevels().Sum(x => x.TotalAmount);
        }

        /// <summary>
        /// Inicia la ejecución de una operación
        /// </summary>
        /// <param name="type">Identificador de la operación a realizar</param>
        /// <param name="operationId">Identificador único de la operación, necesario para comprobar posteriormente los valores de la misma</param>
        /// <param name="parameters">Parámetros de la operación a realizar</param>
        private void StartOperation(string type, out string operationId, object parameters = null)
        {
            // When parameters is null, InvokeWebService omits operationdata from the query
            // entirely, and only operationtype is sent.
            dynamic response = InvokeWebService("startOperation", new
            {
                operationtype = type,
                operationdata = parameters
            });

            // The id is copied out of the reply. Callers keep it for every later call on the same
            // operation.
            operationId = (string)response.operation.operationId;
        }

        /// <summary>
        /// Confima la actividad de la operación en curso
        /// </summary>
        /// <param name="operationId">Identificador de la operación</param>
        public void AcknowledgeOperation(string operationId)
        {
            // Sends the acknowledge command for the given id. AskOperation reports operations in
            // state "I" as PendingToAck.
            InvokeWebService("acknowledgeOperationId", new
            {
                operationid = operationId
            });
        }

        /// <summary>
        /// Consulta el estado de la operación especificada
        /// </summary>
        /// <param name="operationId">Identificador de la operación</param>
        public OperationState AskOperation(string operationId)
        {
            // Maps the device's one-letter state codes. An unknown letter throws here, outside
            // InvokeWebService, so it reaches the caller as ArgumentOutOfRangeException rather
            // than CashControlException.
            ExecutionStatus ParseStatus(string st)
                => st switch
                {
                    "I" => ExecutionStatus.PendingToAck,
                    "Q" => ExecutionStatus.Queued,
                    "E" => ExecutionStatus.Executing,
                    "F" => ExecutionStatus.Completed,
                    _ => throw new ArgumentOutOfRangeException("Unknown status value: " + st)
                };

            dynamic response = InvokeWebService("askOperation", new
            {
                operationid = operationId
            });

            var status      = ParseStatus((string)response.operation.operation.state);
            // Amounts arrive in cents: a totalin of 1500 becomes 15.00.
            var totalin     = (decimal)response.operation.operation.totalin / 100;
            // The reported totalout is negated before scaling, so -350 becomes 3.50.
            var totalout    = (decimal)response.operation.operation.totalout * -1 / 100;
            // The change the device could not pay out, also converted from cents.
            var diff        = (decimal)response.operation.operation.amountchangenotavailable / 100;

            return new OperationState(status, totalin, totalout, diff);
        }

        public void SetOperationImported(string operationId)
        {
            // Marks the operation with the given id by sending setOperationImported; nothing is
            // read from the reply.
            InvokeWebService("setOperationImported", new { operationid = operationId });
        }

        /// <summary>
        /// Envía un comando al webservice del cashdro
        /// </summary>
        /// <param name="operation">Comando a solicitar</param>
        /// <param name="parameters">Objeto con los parámetros del comando</param>
        private JObject InvokeWebService(string operation, object parameters = null)
        {
            // The operation name is always the first argument appended after the credentials in
            // WebServiceUrl.
            string queryString = "&operation=" + operation;

            if (parameters != null)
            {
                // Every public property of the parameter object becomes one "&name=value" pair, in
                // reflection order. For example, new { operationid = "42" } on askOperation yields
                // "&operation=askOperation&operationid=42".
                queryString += String.Join(String.Empty, parameters.GetType().GetProperties().Select(property =>
                {
                    string paramName = property.Name;

                    object paramValue = property.GetValue(parameters);
                    // Null properties are left out, so optional arguments simply vanish from the
                    // query.
                    if (paramValue == null)
                        return String.Empty;

                    // The decision uses the declared property type. Primitives and strings go in
                    // as plain text, while any other type, including object-typed properties such
                    // as operationdata, is sent as compact JSON with null members dropped.
                    string strParamValue = property.PropertyType.IsPrimitive || property.PropertyType == typeof(string)
                        ? paramValue.ToString()
                        : JsonConvert.SerializeObject(paramValue, Formatting.None, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

                    return "&" + paramName + "=" + strParamValue;
                }));
            }

            try
            {
                string webServiceUrl = WebServiceUrl + queryString;
                using HttpRequestMessage httpRequest = new HttpRequestMessage(HttpMethod.Get, webServiceUrl);
                // The password is masked before the URL is logged.
                LOG.DebugFormat("Enviando petición a {0}", webServiceUrl.Replace("password=" + password, "password=***"));
                using HttpResponseMessage httpResponse = httpClient.Send(httpRequest);
                string responseString;
                // The body is read before the status check so that error replies are still logged.
                using (var responseStream = httpResponse.Content.ReadAsStream())
                using (var responseReader = new System.IO.StreamReader(responseStream))
                {
                    responseString = responseReader.ReadToEnd();
                }
                LOG.DebugFormat("Recibida respuesta {0}", responseString);
                // A non-success status throws HttpRequestException, which the first catch wraps
                // with the status code.
                httpResponse.EnsureSuccessStatusCode();
                var root = JObject.Parse(responseString);
                var response = root.Value<JObject>("response");
                string errorMessage = response?.Value<string>("errorMessage");
                // The reply must contain a "response" object whose errorMessage is exactly "none".
                // A missing object or message throws with a generic text, and a device error
                // throws with the device's message.
                if (!string.Equals(ERROR_NONE, errorMessage, StringComparison.Ordinal))
                {
                    throw new InvalidOperationException(errorMessage ?? "Respuesta inválida");
                }
                return response;
            }
            catch (HttpRequestException ex)
            {
                // Transport and status failures become CashControlException with the HTTP status
                // code in the message.
                LOG.Warn($"Error al enviar petición. Http ({ex.StatusCode}). {ex.Message}", ex);
                throw new CashControlException($"CASHDRO HTTP Status Code: {ex.StatusCode}.", ex.Message, "", null);
            }
            catch (Exception ex)
            {
                // JSON parse errors, device error messages and any other failure are wrapped the
                // same way, so callers only handle CashControlException from this method.
                LOG.Warn("Error al enviar petición", ex);
                throw new CashControlException("CASHDRO", ex.Message, "", null);
            }
        }
    }
}
