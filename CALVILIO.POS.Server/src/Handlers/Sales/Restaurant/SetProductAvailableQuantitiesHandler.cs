/*
 * Updates per-product availability limits from pairs of current and new quantities, then audits
 * the items that changed. Items whose new quantity equals the current one are skipped. For the
 * rest, a new value adjusts the limit by the difference, and a missing new value removes the
 * limit.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant {
  public class SetProductAvailableQuantitiesHandler : AutoCommitMessageHandler<SetProductAvailableQuantitiesRequest> {
    private readonly IProductAvailabilityService availabilityService;
    private readonly IAuditEventDAO auditory;

    public SetProductAvailableQuantitiesHandler(IProductAvailabilityService availabilityService, IAuditEventDAO auditory) {
      this.availabilityService = availabilityService;
      this.auditory = auditory;
    }

    protected override AbstractMessage Process(SetProductAvailableQuantitiesRequest request) {
      // The nullable comparison treats null against null as equal, so such items are skipped. Null
      // against a value counts as a change.
      var productsToLog = request.Quantities.Where(q => q.CurrentQuantity != q.NewQuantity).ToArray();
      productsToLog.Each(q => {
        // The service receives a difference, not a target. Current 5 and new 8 gives +3; no
        // current and new 3 gives 3 − 0 = +3; current 10 and new 4 gives −6.
        if (q.NewQuantity.HasValue)
          availabilityService.ModifyLimit(q.Id, q.NewQuantity.Value - q.CurrentQuantity.GetValueOrDefault());
        else
          availabilityService.RemoveLimit(q.Id);
      });
      auditory.Register(Audit.Event(AuditEventType.ProductAvailability_Update, request).Text(Res.Msg.MSG_PRODUCT_AVAILABILITY_UPDATED).Details(Audit.Details(productsToLog)));
      return new SetProductAvailableQuantitiesResponse();
    }
  }
}
