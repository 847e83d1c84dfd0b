/*
 * When additional price lists are enabled, flags each price list name that repeats within the list
 * or matches a sale center name, ignoring case. Empty names are never flagged. Messages are keyed
 * as PriceLists[i], so one entry can collect both messages.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStatePriceListValidator : IWizardStateSpecialPriceListValidator
    {
        #region IValidator<WizardState> Members

        public Notification Validate(WizardState state)
        {
            var notification = new Notification();

            if (!state.CreateAdditionalPriceLists)
            {
                return notification;
            }

            for (int i = 0;
                 i < state.PriceLists.Length;
                 i++)
            {
                // Every copy of a repeated name is flagged; for example, ["VIP", "vip", ""]
                // reports indices 0 and 1.
                if (IsDuplicated(state.PriceLists,
                                 state.PriceLists[i]))
                {
                    notification.AddMessage(
                        string.Format("PriceLists[{0}]",
                                      i),
                        Localize.Text(Res.Msg.MSG_PRICE_LIST_NAME_SHOULD_BE_UNIQUE));
                }
            }

            for (int i = 0;
                 i < state.PriceLists.Length;
                 i++)
            {
                // A price list named "Bar" alongside a sale center named "BAR" is reported at that
                // price list's index.
                if (ExistsSaleCenterWithTheSameName(
                    state.SaleCenters.Select(x => x.Name), state.PriceLists[i]))
                {
                    notification.AddMessage(string.Format("PriceLists[{0}]",
                                                          i),
                                            Localize.Text(
                                                Res.Msg.MSG_CANNOT_DUPLICATE_SALE_CENTER_AND_SPECIAL_PRICE_LIST_NAME));
                }
            }
            return notification;
        }

        #endregion

        /// <summary>
        /// An empty price list name short-circuits to false before any comparison is made.
        /// </summary>
        private static bool ExistsSaleCenterWithTheSameName(IEnumerable<string> saleCenters, string pricelist)
        {
            return pricelist.Length > 0 && saleCenters.Any(x => x.ToLower() == pricelist.ToLower());
        }

        private static bool IsDuplicated(IEnumerable<string> priceListNames, string priceList)
        {
            // The name always matches itself once, so a count above one means another entry shares
            // it.
            return priceList.Length > 0 && priceListNames.Count(x => x.ToLower() == priceList.ToLower()) > 1;
        }
    }
}
