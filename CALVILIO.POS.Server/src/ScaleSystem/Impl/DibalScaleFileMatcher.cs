/*
 * Classifies files from a Dibal scale: a ticket file is named "2" followed by 14 digits and ends
 * in "txt", and no file is treated as a maintenance file.
 */
using System.Text.RegularExpressions;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
    public class DibalScaleFileMatcher : IScaleFileMatcher
    {
        public bool IsTicketFile(string fileName)
        {
            return Regex.IsMatch(fileName, @"^2\d{14}.txt$");
        }

        public bool IsMaintenanceFile(string fileName)
        {
            return false;
        }
    }
}
