/*
 * Recognises scale file names by regex: ticket files are six digits, a dot, two digits and a digit
 * or a–c. Maintenance files also include names starting with "tqgen" and six digits followed by
 * ".fin".
 */
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Server.ScaleSystem.Impl {
    public class EpelsaScaleFileMatcher : IScaleFileMatcher {
        public bool IsTicketFile(string fileName) {
            return Regex.IsMatch(fileName, @"^\d{6}\.\d\d[0-9a-cA-C]$");
        }

        public bool IsMaintenanceFile(string fileName) {
            return Regex.IsMatch(fileName, @"^((\d{6}\.\d\d[0-9a-cA-C])|(tqgen.*)|(\d{6}\.fin))$");
        }
    }
}
