/*
 * Bus response holding email-account-in-list DTOs from the Mailing DTO namespace, started as an
 * empty array.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetEmailAccountsByWarehousesResponse : AbstractMessage
{
    public GetEmailAccountsByWarehousesResponse()
    {
        this.EmailAccounts = [];
    }

    public EmailAccountInListDTO[] EmailAccounts { get; set; }
}
