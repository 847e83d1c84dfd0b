/*
 * Returns every stored CouponSettings mapped to CouponSettingsInListDTO, in the order the
 * repository's FindAll yields them.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Security;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CouponSettings
{
  /// <summary>
  /// Gets all coupon settings.
  /// </summary>
  public class GetAllCouponSettingsHandler : AutoCommitMessageHandler<GetAllCouponSettingsRequest>
  {
    private readonly ICouponSettingsRepository repository;
    private readonly IMapper<Domain.Coupons.CouponSettings, CouponSettingsInListDTO> mapper;


    public GetAllCouponSettingsHandler(ICouponSettingsRepository repository, IMapper<Domain.Coupons.CouponSettings, CouponSettingsInListDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    /// <summary>
    /// Invoked through the AutoCommitMessageHandler base.
    /// </summary>
    protected override AbstractMessage Process(GetAllCouponSettingsRequest request)
    {
      // ToArray runs the mapping for each entity now, inside Process, so the response holds
      // finished DTOs rather than a deferred query; with no settings stored, All is an empty
      // array.
      return new GetAllCouponSettingsResponse
        {
          All = repository.FindAll()
            .Select(x => mapper.Map(x))
            .ToArray()
        };
    }

  }
}
