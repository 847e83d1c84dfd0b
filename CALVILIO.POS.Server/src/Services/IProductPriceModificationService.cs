/*
 * Declares bulk price editing: one CopyPrices/ChangePrices pair works on product price arrays and
 * a matching pair works on product margin arrays, each returning an array of the DTO type it
 * received.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using System.Linq.Expressions;

namespace CALVILIO.POS.Server.Services
{
    public interface IProductPriceModificationService
    {
        /// <summary>
        /// Copy settings come in a separate parameters DTO.
        /// </summary>
        CALVILIO.POS.Bus.SystemManagement.DTOs.ProductPriceForEditionDTO[] CopyPrices(CALVILIO.POS.Bus.SystemManagement.DTOs.ProductPriceForEditionDTO[] prices, CALVILIO.POS.Bus.SystemManagement.DTOs.CopyPricesParamsDTO @params);
        CALVILIO.POS.Bus.SystemManagement.DTOs.ProductPriceForEditionDTO[] ChangePrices(CALVILIO.POS.Bus.SystemManagement.DTOs.ProductPriceForEditionDTO[] productPrices, CALVILIO.POS.Bus.SystemManagement.DTOs.ChangePricesParamsDTO @params);
        /// <summary>
        /// The sale format role is optional; callers that omit it pass null.
        /// </summary>
        CALVILIO.POS.Bus.SystemManagement.DTOs.ProductMarginForEditionDTO[] CopyPrices(CALVILIO.POS.Bus.SystemManagement.DTOs.ProductMarginForEditionDTO[] margins, System.Nullable<CALVILIO.POS.Common.Restaurant.SaleFormatRole> role = null);
        /// <summary>
        /// Takes its own margin-specific parameters DTO rather than the one used for plain price
        /// changes.
        /// </summary>
        CALVILIO.POS.Bus.SystemManagement.DTOs.ProductMarginForEditionDTO[] ChangePrices(CALVILIO.POS.Bus.SystemManagement.DTOs.ProductMarginForEditionDTO[] margins, CALVILIO.POS.Bus.SystemManagement.DTOs.ChangePricesByMarginsParamsDTO @params);
    }
}
