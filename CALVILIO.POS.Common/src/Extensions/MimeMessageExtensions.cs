/*
 * Adds mailbox addresses, parsed from a delimited string, to a MimeKit address list.
 */
using MimeKit;
using System.Linq;

namespace CALVILIO.POS.Common.Extensions
{
    public static class MimeMessageExtensions
    {
        public static void AddAddresses(this InternetAddressList list, string commaSeparatedAddressed)
        {
            // Semicolons are treated as commas. Entries are trimmed and blank ones dropped, and
            // each remaining text is used as both the display name and the address.
            list.AddRange(commaSeparatedAddressed.Replace(';', ',').Split(',')
                .Select(x => x.Trim())
                .Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => new MailboxAddress(x, x)));
        }
    }
}
