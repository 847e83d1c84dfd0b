/*
 * Builds what a client needs to start a payment: the usable payment methods and the largest change
 * the cash drawer can give. Methods are filtered by sale validity, by the sender's point-of-sale
 * group when one is known, and by refund validity for refunds, then sorted and mapped to DTOs. The
 * available change is the master point of sale's current amount, or zero when the request has no
 * point of sale.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer;

public class CreatePaymentOperationHandler : AutoCommitMessageHandler<CreatePaymentOperationRequest>
{
    #region Constructor

    public CreatePaymentOperationHandler(IPaymentMethodRepository paymentRepository, IPosRepository posRepository,
        IMapper<Domain.Restaurant.PaymentMethod, Bus.Sales.Cashdrawer.DTOs.PaymentMethodDTO> mapper)
    {
        this.paymentRepository = paymentRepository;
        this.posRepository = posRepository;
        this.mapper = mapper;
    }

    #endregion

    private readonly IPaymentMethodRepository paymentRepository = null!;
    private readonly IPosRepository posRepository = null!;
    private readonly IMapper<Domain.Restaurant.PaymentMethod, Bus.Sales.Cashdrawer.DTOs.PaymentMethodDTO> mapper = null!;

    #region Overrides

    protected override AbstractMessage Process(CreatePaymentOperationRequest request)
    {
        // A request without a point-of-sale id leaves pos null, and the group filter below then
        // lets every method through.
        var pos = request.Sender.PosId.HasValue
            ? this.posRepository.FindById(request.Sender.PosId.Value)
            : null!;

        var paymentMethods = paymentRepository.FindAll()
            .Where(x => x.IsValidForSale)
            .Where(x => pos is null || x.IsValidForPosGroup(pos.Group.Id))
            .Where(x => !request.IsForRefund || x.IsValidForRefund)
            .OrderBy(x => x.Priority)
            .ThenBy(x => x.Id)
            .Select(x => mapper.Map(x))
            .ToArray();

        var maxChange = GetMaxAvailableChange(request.Sender.PosId);

        return new CreatePaymentOperationResponse
        {
            PaymentOperation = new Bus.Sales.Cashdrawer.DTOs.PaymentOperationDTO
            {
                MaxAvailableChange = maxChange,
                Methods = paymentMethods
            }
        };
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Returns 0 when posId is null. Otherwise it loads the point of sale and reads the current
    /// amount of its Master.
    /// </summary>
    private decimal GetMaxAvailableChange(int? posId)
    {
        if (posId is null)
            return 0;

        var master = posRepository.FindById(posId.Value).Master;

        // Check.Ensure rejects a Master that is itself marked as a slave before its amount is used
        // as the change limit.
        Check.Ensure(!master.IsSlave, $"El Pos siempre debe ser un master para calcular el máximo cambio disponible");

        return master.CurrentAmount;
    }

    #endregion
}
