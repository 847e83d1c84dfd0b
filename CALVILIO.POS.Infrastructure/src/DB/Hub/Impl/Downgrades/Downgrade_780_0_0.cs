/*
 * Downgrades a hub DataSet in two steps. Display profile value button size 0 is mapped to 1, and
 * Customer and Supplier emails are cut to at most 100 characters.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_780_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            SetSmallValueButtonSizeToMedium(data);
            DecreaseEmailLength(data);
        }

        private void DecreaseEmailLength(DataSet data)
        {
            // Shared by both tables; a table missing from the DataSet is skipped.
            void TrimEmail(string tableName)
            {
                if (!data.Tables.Contains(tableName))
                {
                    return;
                }

                data.GetRows(tableName).Each(x =>
                {
                    var email = Convert.ToString(x["Email"]);
                    // Keeps the first 100 characters: a 130-character address becomes its first
                    // 100, and a 40-character one is written back unchanged.
                    x["Email"] = email.Substring(0, Math.Min(100, email.Length));
                });
            }

            TrimEmail("Customer");
            TrimEmail("Supplier");
        }

        private void SetSmallValueButtonSizeToMedium(DataSet data)
        {
            if (!data.Tables.Contains("Pos"))
            {
                return;
            }

            // Matches the stored value as the text "0"; other sizes are left as they are.
            data.GetRows("DisplayProfile")
                .Where(x => string.Equals(x.GetString("ValueButtonSize"), "0"))
                .Each(x => x["ValueButtonSize"] = 1);
        }
    }
}
