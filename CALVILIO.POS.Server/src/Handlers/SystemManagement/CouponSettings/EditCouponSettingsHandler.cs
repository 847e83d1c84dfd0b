/*
 * Loads one CouponSettings by the request's Id and returns it mapped to
 * CouponSettingsForEditionDTO, the form that SaveCouponSettingsHandler accepts back.
 */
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
  /// Gets coupon settings for edition.
  /// </summary>
  public class EditCouponSettingsHandler : AutoCommitMessageHandler<EditCouponSettingsRequest>
  {
    private readonly ICouponSettingsRepository repository;
    private readonly IMapper<Domain.Coupons.CouponSettings, CouponSettingsForEditionDTO> mapper;


    public EditCouponSettingsHandler(ICouponSettingsRepository repository, IMapper<Domain.Coupons.CouponSettings, CouponSettingsForEditionDTO> mapper)
    {
      this.repository = repository;
      this.mapper = mapper;
    }

    /// <summary>
    /// Called through the AutoCommitMessageHandler base. It only reads: the lookup and the mapping
    /// happen in one expression, and the mapped DTO is the whole response.
    /// </summary>
    protected override AbstractMessage Process(EditCouponSettingsRequest request)
    {
      return new EditCouponSettingsResponse
      {
        Data = mapper.Map(this.repository.FindById(request.Id))
      };
    }
  }
}
