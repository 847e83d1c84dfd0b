namespace CALVILIO.POS.Bus.Reporting.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    /// <summary>
    /// Get pos close outs response
    /// </summary>
    [TypeScriptMessage]
    public class GetPosCloseOutsResponse : AbstractMessage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GetPosCloseOutsResponse()
        {
            // PosCloseOuts starts empty, so "no close-outs" is an empty array rather than null.
            PosCloseOuts = new PosCloseOutDTO[0];
        }

        /// <summary>
        /// Gets and sets the pos close outs
        /// </summary>
        public PosCloseOutDTO[] PosCloseOuts { get; set; }

    }
}
