/*
 * Maps a Workplace to a WorkplaceForQRDTO with its id, name, global id and the price lists of its
 * delivery and take-away settings, each converted by the injected price list mapper.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
public class WorkplaceToWorkplaceForQRDTOMapper: IMapper<Workplace, WorkplaceForQRDTO>{

    private readonly IMapper<PriceList, PriceListInListDTO> priceListMapper;

    public WorkplaceToWorkplaceForQRDTOMapper(IMapper<PriceList, PriceListInListDTO> priceListMapper)
    {
        this.priceListMapper = priceListMapper;
    }

    public WorkplaceForQRDTO Map(Workplace source)
    {
        return new WorkplaceForQRDTO
        {
            Id = source.Id,
            Name = source.Name,
            GlobalId = source.GlobalId,
            DeliveryPriceList = GetPriceList(source, Common.Ordering.SalesOrderType.Delivery),
            TakeAwayPriceList = GetPriceList(source, Common.Ordering.SalesOrderType.TakeAway)
        };
    }

    private PriceListInListDTO GetPriceList(Workplace source, Common.Ordering.SalesOrderType salesOrderType)
    {
        // When the workplace has no take-out settings for the order type, or those settings have
        // no price list, a newly constructed PriceList is passed to the mapper instead.
        return priceListMapper.Map(
            source.GetTakeOutSettings(salesOrderType).Convert(
                x => x.PriceList.ToMaybe()
            ).GetValueOr(new PriceList()));
    }
}
}
