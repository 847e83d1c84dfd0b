/*
 * Deletes a menu. It loads the menu by the request id and deletes the menu's digital-menu textual
 * info, then the menu, then each sale format the sale-format repository finds for it. It then
 * registers a Menu_Delete audit event with the menu's audit string and answers with an empty
 * DeleteMenuResponse.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus;

public class
    DeleteMenuHandler : AutoCommitMessageHandler<DeleteMenuRequest>
{
    private readonly IProductRepository productRepository;
    private readonly ISaleFormatRepository saleFormatRepository;

    private readonly IDigitalMenuItemTextualInfoRepository
        textualInfoRepository;

    /// <summary>
    /// Audit sink; Process registers one Menu_Delete event per handled request.
    /// </summary>
    private readonly IAuditEventDAO auditory;

    public DeleteMenuHandler(IProductRepository productRepository,
        IAuditEventDAO auditory,
        ISaleFormatRepository saleFormatRepository,
        IDigitalMenuItemTextualInfoRepository textualInfoRepository) {
        this.productRepository = productRepository;
        this.saleFormatRepository = saleFormatRepository;
        this.textualInfoRepository = textualInfoRepository;
        this.auditory = auditory;
    }

    /// <summary>
    /// The loaded menu instance is kept after its deletion, which lets the later sale-format lookup
    /// and the audit text still use it.
    /// </summary>
    protected override AbstractMessage Process(DeleteMenuRequest message) {
        var menu = productRepository.FindMenuById(message.Id);
        textualInfoRepository.DeleteBy(menu);
        productRepository.Delete(menu);

        saleFormatRepository.FindByProduct(menu)
        .Each(format => saleFormatRepository.Delete(format));

        auditory.Register(Audit.Event(AuditEventType.Menu_Delete, message)
            .Text(Msg.MSG_MENU_DELETED, Audit.String(menu)));

        return new DeleteMenuResponse();
    }
}
