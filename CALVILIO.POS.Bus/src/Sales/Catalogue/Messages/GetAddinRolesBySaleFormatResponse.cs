/*
 * Response message returning an array of addin role DTOs; the constructor starts it as an empty
 * array rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [TypeScriptMessage]
    public class GetAddinRolesBySaleFormatResponse : AbstractMessage
    {
        public GetAddinRolesBySaleFormatResponse()
        {
            Roles = [];
        }

        public AddinRoleDTO[] Roles { get; set; }
    }
}
