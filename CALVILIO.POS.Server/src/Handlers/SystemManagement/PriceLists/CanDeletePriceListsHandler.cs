/*
 * Reports whether a set of price lists can be deleted, asking the repository about each requested
 * list that exists. Each list in use adds one localized line with its name to the reason. The
 * returned flag is true only when every checked list may be deleted. Requested ids that match no
 * list are skipped, so a request matching nothing gives true with an empty reason.
 */
using System.Linq;
using System.Text;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class CanDeletePriceListsHandler : AutoCommitMessageHandler<CanDeletePriceListsRequest>
  {
    private readonly IPriceListRepository repository;

    public CanDeletePriceListsHandler(IPriceListRepository repository)
    {
      this.repository = repository;
    }

    protected override AbstractMessage Process(CanDeletePriceListsRequest request)
    {
      bool canBeDeleted = true;

      StringBuilder messageBuilder = new StringBuilder();

      repository.FindAll()
          .Where(p => p.Id.IsIn(request.Ids))
          .ToList()
          .ForEach(pl =>
                     {
                       bool pricelistCanBeDeleted = repository.CanDelete(pl.Id);

                       if (!pricelistCanBeDeleted)
                         messageBuilder.AppendLine(Localize.Text(Msg.MSG_CANNOT_DELETE_MULTIPLE_PRICE_LIST_BECAUSE_ANY_IS_BEING_USED, pl.Name));

                       // The &= keeps the result false once any list refuses, while the loop still
                       // visits the rest so every blocking name is reported.
                       canBeDeleted &= pricelistCanBeDeleted;
                     });

      return
        new CanDeletePriceListsResponse()
          {
            CanBeDeleted = canBeDeleted,
            Reason = messageBuilder.ToString()
          };
    }
  }
}
