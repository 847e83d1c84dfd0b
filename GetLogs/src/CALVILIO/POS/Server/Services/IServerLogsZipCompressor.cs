using System;

namespace CALVILIO.POS.Server.Services
{
    /// <summary>
    /// The server logs zip compressor interface.
    /// </summary>
    public interface IServerLogsZipCompressor
    {

        /// <summary>
        /// Zips the logs for the specified product.
        /// </summary>
        /// <param name="productName">Name of the product.</param>
        /// <param name="reportProcess">The report process.</param>
        byte[] ZipLogsFor(string productName, Action<string> reportProcess);
    }
}
