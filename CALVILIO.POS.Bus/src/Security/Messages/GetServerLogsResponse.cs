/*
 * Reply carrying the server logs as zip bytes, with a success flag and error text. A new instance
 * holds no bytes, Success false and no message.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetServerLogsResponse : AbstractMessage
    {
        public GetServerLogsResponse()
        {
            ZipContent = new byte[] { };
            Success = false;
            ErrorMessage = string.Empty;
        }

        /// <summary>
        /// Raw bytes of a zip archive; empty, never null, on a new instance.
        /// </summary>
        public byte[] ZipContent { get; set; }

        public bool Success { get; set; }

        public string ErrorMessage { get; set; }
    }
}
