/*
 * Drops one flag column each from Pos, PrintTemplate and User, renames four Workplace tip columns
 * from their Fixed names to plain Tip names, and drops five suggested tip rate columns from
 * Workplace. Each step checks for its table first, so absent tables are skipped, and all changes
 * are made in place.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_720_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveAllowPrintTicketGiftFromPos(data);
            RemoveHidePricesFromPrintTemplate(data);
            RemoveFullNameFromUser(data);
            // The renames run before the suggested rates are dropped, and the two steps touch
            // different Workplace columns.
            RenameFixedTipFromWorkplace(data);
            RemoveSuggestedTipFromWorkplace(data);
        }

        private void RemoveSuggestedTipFromWorkplace(DataSet data)
        {
            if (data.Tables.Contains(nameof(Workplace)))
            {
                // The five rate columns are removed one per call under a single check of the
                // Workplace table.
                data.RemoveColumn(nameof(Workplace), nameof(Workplace.SuggestedTipRate1));
                data.RemoveColumn(nameof(Workplace), nameof(Workplace.SuggestedTipRate2));
                data.RemoveColumn(nameof(Workplace), nameof(Workplace.SuggestedTipRate3));
                data.RemoveColumn(nameof(Workplace), nameof(Workplace.SuggestedTipRate4));
                data.RemoveColumn(nameof(Workplace), nameof(Workplace.SuggestedTipRate5));
            }
        }

        private void RenameFixedTipFromWorkplace(DataSet data)
        {
            if (data.Tables.Contains(nameof(Workplace)))
            {
                // Each call maps one Fixed-prefixed column to its Tip-prefixed counterpart in the
                // same table, e.g. FixedTipRate becomes TipRate.
                data.RenameColumn(nameof(Workplace), nameof(Workplace.FixedTipRate), nameof(Workplace.TipRate));
                data.RenameColumn(nameof(Workplace), nameof(Workplace.FixedTipApplyTo), nameof(Workplace.TipApplyTo));
                data.RenameColumn(nameof(Workplace), nameof(Workplace.FixedTipIgnoreTicketDiscounts), nameof(Workplace.TipIgnoreTicketDiscounts));
                data.RenameColumn(nameof(Workplace), nameof(Workplace.FixedTipVatId), nameof(Workplace.TipVatId));
            }
        }

        private void RemoveAllowPrintTicketGiftFromPos(DataSet data)
        {
            if (data.Tables.Contains(nameof(Pos)))
            {
                data.RemoveColumn(nameof(Pos), nameof(Pos.AllowPrintTicketGift));
            }
        }

        private void RemoveHidePricesFromPrintTemplate(DataSet data)
        {
            if (data.Tables.Contains(nameof(PrintTemplate)))
            {
                data.RemoveColumn(nameof(PrintTemplate), nameof(PrintTemplate.HidePrices));
            }
        }

        private void RemoveFullNameFromUser(DataSet data)
        {
            if (data.Tables.Contains(nameof(User)))
            {
                data.RemoveColumn(nameof(User), nameof(User.FullName));
            }
        }
    }
}
