/*
 * Request and response messages for listing sale centers. The response returns an array of sale
 * center list DTOs.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    /// <summary>
    /// The request has no members, so it carries no filter of any kind.
    /// </summary>
    [TypeScriptMessage]
    public class GetSaleCentersRequest : AbstractMessage { }

    [TypeScriptMessage]
    public class GetSaleCentersResponse : AbstractMessage
    {
        public GetSaleCentersResponse()
        {
            SaleCenters = new SaleCenterInListDTO[] { };
        }

        public SaleCenterInListDTO[] SaleCenters { get; set; }
    }

}
