/*
 * Maps device status codes and result codes, both as strings, to localized messages. Each table is
 * built once when the static fields are initialised, before first use, so its texts are in the
 * language that was active at that time. A code with no entry is returned unchanged, so callers
 * always get displayable text and never an exception for an unknown code. CashInfinityServer uses
 * the status table to build the text of OnDeviceStatusChanged.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.API
{
    public static class DeviceStatus
    {
        /// <summary>
        /// The keys have gaps, e.g. "22" is not listed, so GetStatusDescription("22") returns "22".
        /// </summary>
        private static readonly Dictionary<string, string> STATUS_DESCRIPTION = new Dictionary<string, string>
            { 
                {"0", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_0)},
                {"1", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_1)},
                {"2", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_2)},
                {"3", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_3)},
                {"4", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_4)},
                {"5", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_5)},
                {"6", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_6)},
                {"7", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_7)},
                {"8", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_8)},
                {"9", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_9)},
                {"10", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_10)},
                {"11", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_11)},
                {"12", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_12)},
                {"13", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_13)},
                {"14", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_14)},
                {"15", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_15)},
                {"16", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_16)},
                {"17", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_17)},
                {"18", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_18)},
                {"19", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_19)},
                {"20", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_20)},
                {"21", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_21)},
                {"26", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_26)},
                {"30", Localize.Text(Res.Msg.MSG_CASHINFINITY_STATUS_30)}
            };

        /// <summary>
        /// The result codes have their own table because they are not the same set as the status
        /// codes; this file never reads it.
        /// </summary>
        private static readonly Dictionary<string, string> ERROR_DESCRIPTION = new Dictionary<string, string>
            { 
                {"0", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_0)},
                {"1", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_1)},
                {"2", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_2)},
                {"3", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_3)},
                {"4", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_4)},
                {"5", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_5)},
                {"6", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_6)},
                {"9", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_9)},
                {"10", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_10)},
                {"11", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_11)},
                {"12", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_12)},
                {"13", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_13)},
                {"15", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_15)},
                {"16", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_16)},
                {"17", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_17)},
                {"20", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_20)},
                {"21", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_21)},
                {"22", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_22)},
                {"32", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_32)},
                {"35", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_35)},
                {"36", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_36)},
                {"40", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_40)},
                {"41", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_41)},
                {"43", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_43)}, 
                {"98", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_98)},
                {"99", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_99)},
                {"100", Localize.Text(Res.Msg.MSG_CASHINFINITY_RESULT_100)}
            };

        public static string GetErrorDescription(string error)
        {
            // A key not found returns the code itself, e.g. "7" returns "7" because the table has
            // no "7"; a null code throws ArgumentNullException from the dictionary.
            return !ERROR_DESCRIPTION.ContainsKey(error) ? error : ERROR_DESCRIPTION[error];
        }

        public static string GetStatusDescription(string status)
        {
            // Same fallback as above, e.g. "17" returns its localized text and "25" returns "25".
            return !STATUS_DESCRIPTION.ContainsKey(status) ? status : STATUS_DESCRIPTION[status];
        }
    }
}
