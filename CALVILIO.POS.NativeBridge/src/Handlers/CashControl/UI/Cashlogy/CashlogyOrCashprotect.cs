/*
 * Drives a cash device through a separate connector process, talking to it over TCP in ASCII text
 * commands. The command templates, address, port and timings all come from settings keys. Connect
 * starts the connector, waits, opens the socket and sends the init command. Every operation then
 * goes through Process: GetResponse sends the command and reads the reply, GetResult parses it
 * into a status and a list of amounts, and a callback decides whether to warn, throw or report.
 * Each key is looked up under "cashprotect." when the configured type is cashprotect and that key
 * exists, and under "cashlogy." otherwise. Each parsed reply also shows or hides the cash-control
 * notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using CALVILIO.Windows.Forms;
using log4net;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CommonRes = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.Cashlogy
{
    public class CashlogyOrCashprotect : ICashControl
    {
        class CashlogyResult
        {
            readonly string statusCode;
            readonly string statusDescription;
            readonly decimal[] values;
            readonly bool isWarning;


            public CashlogyResult(bool isWarning, string statusCode, string statusDescription, decimal[] values)
            {
                this.isWarning = isWarning;
                this.statusCode = statusCode;
                this.statusDescription = statusDescription;
                this.values = values;
            }

            public string StatusCode
            {
                get { return statusCode; }
            }

            public string StatusDescription
            {
                get { return statusDescription; }
            }

            public decimal[] Values
            {
                get { return values; }
            }

            public bool IsWarning
            {
                get { return isWarning; }
            }
        }

        readonly IMessageBoxProvider messageBox;
        readonly ILog log;
        readonly ICashControlSettingsStore settingsStore;
        readonly IProcessManager processManager;
        readonly ICashControlActionRegistry actionRegistry;
        TcpClient tcpClient;

        /// <summary>
        /// Maps the status codes found in error and warning replies to the localized text that
        /// GetResult puts into a result's StatusDescription.
        /// </summary>
        readonly IDictionary<string, string> errorDescription = new AutoDictionary<string, string>(x => x)
        {
            {"LEVEL", Localize.Text(Msg.MSG_CASH_CONTROL_LEVEL_ERROR)},
            {"CANCEL", Localize.Text(Msg.MSG_CASH_CONTROL_CANCEL_ERROR)},
            {"GENERIC", Localize.Text(Msg.MSG_CASH_CONTROL_GENERIC_ERROR)},
            {"BAD_DATA", Localize.Text(Msg.MSG_CASH_CONTROL_BAD_DATA_ERROR)},
            {"BUSY", Localize.Text(Msg.MSG_CASH_CONTROL_BUSY_ERROR)},
            {"CLAIM", Localize.Text(Msg.MSG_CASH_CONTROL_CLAIM_ERROR)},
            {"ILLEGAL", Localize.Text(Msg.MSG_CASH_CONTROL_ILLEGAL_ERROR)}
        };

        public CashlogyOrCashprotect(IMessageBoxProvider messageBox, ILog log, ICashControlSettingsStore settingsStore,
            IProcessManager processManager, ICashControlActionRegistry actionRegistry)
        {
            this.messageBox = messageBox;
            this.log = log;
            this.processManager = processManager;
            this.actionRegistry = actionRegistry;
            this.settingsStore = settingsStore;
        }

        public void Connect()
        {
            // Only a live socket blocks a new Connect. A client that has dropped its connection is
            // replaced.
            if (tcpClient != null && tcpClient.Connected)
                throw new CashControlException("COMUNICATION",
                    Localize.Text(Msg.MSH_CASH_CONTROL_CONNECTOR_CONNECTION_ALREADY_OPENED), "");

            try
            {
                processManager.Run(GetSettingsValue("connector-file-path"), "");
                // Gives the connector process the configured number of milliseconds to start
                // listening before the socket connects.
                Thread.Sleep(TimeSpan.FromMilliseconds(Convert.ToInt32(GetSettingsValue("connector-start-wait-time"))));

                tcpClient = new TcpClient();
                tcpClient.Connect(GetSettingsValue("ip"), Convert.ToInt32(GetSettingsValue("port")));
            }
            catch (Exception ex)
            {
                throw new CashControlException("COMUNICATION",
                    Localize.Text(Msg.MSH_CASH_CONTROL_CONNECTOR_CONNECT_ERROR),
                    "",
                    ex);
            }

            // Runs outside the try block, so a failing init reply reaches the caller as the
            // device's own CashControlException and not as a connect error.
            Process(GetSettingsValue("init-command"));
        }

        public void Disconnect()
        {
            // Disconnect without an earlier Connect is an error, unlike in the other drivers.
            if (tcpClient == null)
                throw new CashControlException("COMUNICATION",
                    Localize.Text(Msg.MSH_CASH_CONTROL_CONNECTOR_CONNECTION_NOT_OPENED), "");


            if (tcpClient.Connected)
            {
                // The close command is sent only while the socket still reports a connection. The
                // socket is closed in either case.
                Process(GetSettingsValue("close-connector-command"));
            }

            try
            {
                tcpClient.Close();
                // If Close throws, tcpClient keeps its value, and Connect will refuse to run again
                // only while it still reports Connected.
                tcpClient = null;
            }
            catch (Exception ex)
            {
                throw new CashControlException("COMUNICATION",
                    Localize.Text(Msg.MSH_CASH_CONTROL_CONNECTOR_DISCONNECT_ERROR),
                    "",
                    ex);
            }
        }
        
        public void Collect(decimal quantity, Action<CashControlResult> onSuccess)
        {
            // The amount is sent multiplied by 100, so 12.50 is formatted into the template as
            // 1250.00.
            Process(string.Format(GetSettingsValue("collect-command"), quantity*100),
                x =>
                {
                    if (ShouldShowErrorMessage(x))
                    {
                        messageBox.Show("Control de Efectivo: " + x.StatusDescription,
                            Localize.Text(CommonRes.WARNING),
                            MessageBoxIcon.Information);
                    }

                    if (x.Values.Length < 4)
                    {
                        throw new CashControlException(x.StatusCode, x.StatusDescription, "");
                    }

                    // A non-zero fourth value is registered as a change movement in the drawer.
                    if (x.Values[3] != 0)
                    {
                        RegisterTransaction(x.Values[3]);
                    }

                    decimal cashInAmount = x.Values[0];
                    decimal totalofDenominationAmount = cashInAmount + x.Values[2];
                    decimal changeDispensedAmount = x.Values[1];

                    // Success requires the total minus the change to equal the amount asked for.
                    // For example, with quantity 10 and values [20, 10, 0, 0], the total is 20 and
                    // 20 - 10 = 10, so 20 is reported.
                    if ((totalofDenominationAmount - changeDispensedAmount) == quantity)
                    {
                        onSuccess(new CashControlResult(totalofDenominationAmount));
                    }
                    else if (changeDispensedAmount != cashInAmount)
                    {
                        decimal changeValue = cashInAmount - changeDispensedAmount;
                        // On a short collect, the money inserted but not given back is returned
                        // through Refund. onSuccess is not called on this path, and it is also not
                        // called when cash in and change are equal.
                        Refund(changeValue, result => { });
                    }
                });
        }

        bool ShouldShowErrorMessage(CashlogyResult result)
        {
            if (string.IsNullOrEmpty(result.StatusDescription))
            {
                return false;
            }

            // A missing "warn-on-low-levels" key counts as true.
            bool warnOnLowLevels = !HasSettingValue("warn-on-low-levels") ||
                        Convert.ToBoolean(GetSettingsValue("warn-on-low-levels"));

            // Any code other than LEVEL is shown whenever it has a description.
            return result.StatusCode != "LEVEL" || warnOnLowLevels;
        }

        public void Refund(decimal quantity, Action<CashControlResult> onSuccess)
        {
            Process(string.Format(GetSettingsValue("refund-command"), quantity*100),
                x =>
                {
                    if (ShouldShowErrorMessage(x))
                    {
                        messageBox.Show("Control de Efectivo: " + x.StatusDescription,
                            Localize.Text(CommonRes.WARNING),
                            MessageBoxIcon.Information);
                    }

                    if (x.Values.Length < 2)
                    {
                        throw new CashControlException(x.StatusCode, x.StatusDescription, "");
                    }

                    if (x.Values[1] != 0)
                    {
                        RegisterTransaction(x.Values[1]);
                    }

                    // The first value is the amount actually paid out. Any difference from the
                    // amount asked for throws, and the error shows both amounts.
                    if (quantity != x.Values[0])
                    {
                        throw new CashControlException("FAILURE",
                            Localize.Text(Msg.MSG_CASH_CONTROL_REFUND_OPERATION_FAILURE, quantity, x.Values[0]), "");
                    }

                    onSuccess(new CashControlResult(-x.Values[0]));
                });
        }

        public void ShowStatus()
        {
            Process(GetSettingsValue("status-command"));
        }

        public decimal GetTotalAmount()
        {
            // Adds up every value in the reply, whatever its position.
            return Process(GetSettingsValue("total-command")).Sum(x => x);
        }

        public void AddChange()
        {
            Process(GetSettingsValue("add-change-command"));
        }

        public void GiveChange()
        {
            Process(GetSettingsValue("give-change-command"));
        }

        public void CloseDay(Action<CashControlStatusResult> onSuccess)
        {
            Process(GetSettingsValue("close-day-command"));
        }

        public void ShowAdvancedOptions()
        {
            Process(GetSettingsValue("backoffice-command"));
        }

        public void Reset()
        {
            messageBox.Show(Localize.Text(Msg.MSG_CASHLOGY_OPERATION_NOT_SUPPORTED),
                Localize.Text(CommonRes.WARNING), MessageBoxIcon.Warning);
        }

        decimal[] Process(string message)
        {
            return Process(message, result =>
            {
                // In the default handling, OK returns quietly, a warning may show a message, and
                // every other status throws, UNKNOWN included.
                if (result.StatusCode == "OK")
                {
                    return;
                }

                if (result.IsWarning)
                {
                    if (ShouldShowErrorMessage(result))
                    {
                        messageBox.Show("Control de Efectivo: " + result.StatusDescription,
                            Localize.Text(CommonRes.WARNING),
                            MessageBoxIcon.Information);
                    }
                }
                else
                {
                    throw new CashControlException(result.StatusCode, result.StatusDescription, "");
                }
            });
        }

        string GetResponse(string message)
        {
            try
            {
                log.Debug("Cashlogy procesando comando: {0}".F(message));

                var ns = tcpClient.GetStream();
 
                var sendBytes = Encoding.ASCII.GetBytes(message);
                ns.Write(sendBytes, 0, sendBytes.Length);
                ns.Flush();

                // The 100 ms pauses give the connector time to answer. Reading stops once no more
                // bytes are waiting after a pause, so a reply that arrives more slowly than that
                // is cut short.
                Thread.Sleep(TimeSpan.FromMilliseconds(100));

                var received = new List<byte>();
                var receivedBytes = new byte[2048];

                do
                {
                    int bytesRead = ns.Read(receivedBytes, 0, receivedBytes.Length);

                    for (int i = 0; i < bytesRead; i++)
                    {
                        received.Add(receivedBytes[i]);
                    }

                    Thread.Sleep(TimeSpan.FromMilliseconds(100));
                } while (tcpClient.Available > 0);

                var result = Encoding.ASCII.GetString(received.ToArray()).Trim();

                log.Debug("Cashlogy result: {0}".F(result));

                return result;
            }
            catch(Exception ex)
            {
                // Every failure inside, including a null tcpClient before Connect, is reported as
                // a COMUNICATION error that wraps the original exception.
                throw new CashControlException("COMUNICATION",
                    Localize.Text(Msg.MSH_CASH_CONTROL_CONNECTOR_MESSAGE_ERROR), 
                    "", 
                    ex);
            }
        }

        bool HasSettingValue(string keyName)
        {
            CashControlSettings cashControlSettings = settingsStore.GetSettings();
            if (cashControlSettings.Type == "cashprotect" &&
                cashControlSettings.ContainsKey("cashprotect." + keyName))
            {
                return true;
            }

            return cashControlSettings.ContainsKey("cashlogy." + keyName);
        }

        string GetSettingsValue(string keyName)
        {
            CashControlSettings cashControlSettings = settingsStore.GetSettings();
            if (cashControlSettings.Type == "cashprotect" &&
                cashControlSettings.ContainsKey("cashprotect." + keyName))
            {
                return cashControlSettings["cashprotect." + keyName];
            }

            // With no matching "cashlogy." key, the indexer decides what happens.
            return cashControlSettings["cashlogy." + keyName];
        }

        decimal[] Process(string message, Action<CashlogyResult> processResult)
        {
            var response = GetResponse(message);
            var result = GetResult(response);

            processResult(result);
            
            return result.Values;
        }

        CashlogyResult GetResult(string result)
        {
            if (result.StartsWith("#0"))
            {
                actionRegistry.HideCashControlNotification();

                // Only the first "#0" is removed. For example, "#0#1250#0" leaves "#1250#0", which
                // gives [12.50, 0].
                return new CashlogyResult(false, "OK", "",
                    GetValues(new Regex("#0").Replace(result, "", 1)));
            }

            // Matches replies such as "#WR:LEVEL#500#": WR marks a warning, LEVEL is the status
            // code, and the rest gives the values [5].
            var regex = new Regex(@"#(ER|WR):(\w+)#(.*)");
            var match = regex.Match(result);

            if (match.Success)
            {
                bool isWarning = match.Groups[1].Value == "WR";
                var statusCode = match.Groups[2].Value;
                var serializedResult = match.Groups.Count > 3 ? match.Groups[3].Value : "";

                actionRegistry.ShowCashControlNotification();

                return new CashlogyResult(isWarning, statusCode, errorDescription[statusCode], GetValues(serializedResult));
            }

            actionRegistry.ShowCashControlNotification();

            // An unparseable reply gives no values and is not a warning, so the default handling
            // throws it and callbacks that index the values throw on their length checks.
            return new CashlogyResult(false, "UNKNOWN", Localize.Text(Msg.MSG_CASH_CONTROL_UNKNOWN_RESPONSE),new decimal[] {});
        }

        decimal[] GetValues(string result)
        {
            // Empty pieces between or around '#' are dropped before each piece is parsed and
            // divided by 100.
            return result.Split(new[] {'#'}, StringSplitOptions.RemoveEmptyEntries)
                .Select(x => Convert.ToDecimal(x)/100).ToArray();
        }

        void RegisterTransaction(decimal transactionAmount)
        {
            try
            {
                actionRegistry.RegisterInputOperation(
                    Localize.Text(Msg.MSG_CASH_CONTROL_PROVIDER),
                    Localize.Text(Msg.MSG_CASH_AMOUNT_CHANGES),
                    transactionAmount,
                    false);
            }
            catch (PrintException ex)
            {
                // A print failure while registering is only shown to the user and does not stop
                // the operation. Other exceptions still propagate.
                messageBox.Show(
                    Localize.Text(Msg.MSG_OPEN_CASH_DRAWER_ERROR, ex.Message),
                    Localize.Text(CommonRes.ERROR),
                    MessageBoxIcon.Error);
            }
        }
    }
}
