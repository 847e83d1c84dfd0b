/*
 * Applies a batch of sale-centre-to-price-list assignments in one transaction. All sale centres
 * and price lists are loaded once. Each configuration item finds its centre and list by id and
 * sets that list as the centre's current one. One audit event carrying the whole configuration is
 * then registered before the commit.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant {
  public class SetPriceListConfigurationHandler : AbstractMessageHandler<SetPriceListConfigurationRequest> {
    private readonly IAuditEventDAO auditory;
    private readonly ISaleCenterRepository saleCenterRepository;
    private readonly IPriceListRepository priceListRepository;

    public SetPriceListConfigurationHandler(IAuditEventDAO auditory, ISaleCenterRepository saleCenterRepository, IPriceListRepository priceListRepository) {
      this.auditory = auditory;
      this.saleCenterRepository = saleCenterRepository;
      this.priceListRepository = priceListRepository;
    }

    public override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(SetPriceListConfigurationRequest message) {
      using (IGenericTransaction trans = UnitOfWork.Current.BeginTransaction()) {
        // Loading everything up front means each item is matched in memory, with no lookup per
        // item.
        var saleCenters = saleCenterRepository.FindAll();
        var priceLists = priceListRepository.FindAll();

        message.Configuration.Items.Each(i => {
          // First throws InvalidOperationException when an id has no match. Handle then leaves
          // before Commit, so Commit is never reached for that batch.
          var saleCenter = saleCenters.First(s => s.Id == i.SaleCenterId);
          var priceList = priceLists.First(p => p.Id == i.CurrentPriceList.Id);
          saleCenter.SetCurrentPriceList(priceList);
        });
        // The audit is registered once for the batch, after every item has been applied, and its
        // details hold the full configuration as sent.
        auditory.Register(Audit.Event(AuditEventType.PriceList_SetPriceListConfiguration, message).Text(Res.Msg.MSG_ACTIVATE_PRICE_LISTS).Details(Audit.Details(message.Configuration)));
        trans.Commit();
        return new SetPriceListConfigurationResponse();
      }
    }
  }
}
