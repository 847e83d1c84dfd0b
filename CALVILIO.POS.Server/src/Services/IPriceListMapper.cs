/*
 * Maps a set of price lists into product price DTOs for one sale format id.
 */
namespace CALVILIO.POS.Server.Services;

using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using System.Collections.Generic;

public interface IPriceListMapper
{
    ProductPriceDTO[] Map(IEnumerable<PriceList> listOfPrices, int saleFormatId);
}
