/*
 * Answers whether a single price list can be deleted. The repository's CanDelete makes the
 * decision, and the handler turns a refusal into a localized reason in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PriceLists
{
  public class CanDeletePriceListHandler : AutoCommitMessageHandler<CanDeletePriceListRequest>
  {
    private readonly IPriceListRepository repository;

    public CanDeletePriceListHandler(IPriceListRepository repository)
    {
      this.repository = repository;
    }

    /// <summary>
    /// Answers whether one price list may be deleted; the reason text is empty when deletion is
    /// allowed.
    /// </summary>
    protected override AbstractMessage Process(CanDeletePriceListRequest request)
    {
      bool canBeDeleted = repository.CanDelete(request.Id);

      // Only the refusal message goes through localization. The response is built fresh for each
      // request.
      return
        new CanDeletePriceListResponse()
          {
            CanBeDeleted = canBeDeleted,
            Reason = canBeDeleted ? string.Empty : Localize.Text(Msg.MSG_CANNOT_DELETE_PRICE_LIST_BECAUSE_IT_IS_BEING_USED)
          };
    }
  }
}
