/*
 * Deletes one price list after detaching what refers to it. Customers using the list have their
 * PriceList set to null. The loaded scheduler drops every entry for the list and is saved back.
 * The list is then deleted, custom action buttons that target its Id are removed through the
 * shared button-delete helper, and a delete audit event is registered.
 */
using System.Linq;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Display;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class DeletePriceListHandler : AutoCommitMessageHandler<DeletePriceListRequest>
  {
    private readonly IPriceListRepository priceListRepository;
    private readonly ICustomerRepository customerRepository;
    private readonly IPriceListSchedulerDAO schedulerDAO;
    private readonly IAuditEventDAO auditory;
    private readonly ICustomActionButtonRepository actionButtonRepository;
    private readonly ICustomPermissionRepository customPermissionRepository;

    public DeletePriceListHandler(IPriceListRepository priceListRepository, IAuditEventDAO auditory, ICustomerRepository customerRepository, IPriceListSchedulerDAO schedulerDAO, ICustomActionButtonRepository actionButtonRepository, ICustomPermissionRepository customPermissionRepository)
    {
      this.priceListRepository = priceListRepository;
      this.auditory = auditory;
      this.customerRepository = customerRepository;
            this.schedulerDAO = schedulerDAO;
      this.actionButtonRepository = actionButtonRepository;
      this.customPermissionRepository = customPermissionRepository;
    }

    protected override AbstractMessage Process(DeletePriceListRequest message)
    {
      PriceList priceList = priceListRepository.FindById(message.Id);

      // Customers are unlinked rather than removed, so they keep existing without a reference to
      // the deleted list.
      customerRepository.FindByPriceList(priceList)
                        .Each(x => x.PriceList = null);

      PriceListScheduler scheduler = schedulerDAO.Load();
      scheduler.RemoveAllFrom(priceList);
      schedulerDAO.Save(scheduler);

      priceListRepository.Delete(priceList);

      // ToArray collects the matching buttons before any is deleted, so deletion does not run
      // while the FindAll sequence is still being enumerated.
      actionButtonRepository.FindAll()
                            .Where(button => button.ActionType == CustomActionType.PriceList && button.ArgumentId == priceList.Id)
                            .ToArray()
                            .Each(button => DeleteCustomActionButtonHandler.DeleteCustomActionButton(button, actionButtonRepository, customPermissionRepository));

      // priceList is still read after Delete, for its Id above and for the audit text here, so the
      // in-memory object must stay usable.
      auditory.Register(Audit.Event(AuditEventType.SpecialPriceList_Delete, message).Text(Msg.MSG_PRICE_LIST_DELETED, Audit.String(priceList)));

      return new DeletePriceListResponse();
    }
  }
}
