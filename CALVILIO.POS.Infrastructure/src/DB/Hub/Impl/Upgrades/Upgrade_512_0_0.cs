/*
 * For DisplayPreparation_Completed messages only, copies each preparation's
 * OrderedItemsRequestedAt onto its items as RequestedAt and then removes the source column. All
 * other message types pass through unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using System;
using global::System.Data;
using global::System.Linq;
using Extensions;
using CALVILIO.Common.Extensions;

public class Upgrade_512_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        if (messageType == "DisplayPreparation_Completed")
        {
            RemoveOrderedItemsRequestedAtFromPreparation(data);
        }
    }

    private void RemoveOrderedItemsRequestedAtFromPreparation(DataSet data)
    {
        // There is no table check, so this message type must carry both DisplayPreparation and
        // DisplayPreparationItem tables.
        data.AddNullColumn<DateTime>("DisplayPreparationItem", "RequestedAt");
        data.Tables["DisplayPreparationItem"].GetRows().Each(row =>
             {
                 var displayPreparationId = row.GetInt("DisplayPreparationId");
                 // Single needs exactly one preparation row with the item's id; zero or several
                 // matches throw InvalidOperationException.
                 var displayPreparation = data.Tables["DisplayPreparation"].GetRows().Single(x => x.GetInt("Id") == displayPreparationId);
                 row["RequestedAt"] = displayPreparation["OrderedItemsRequestedAt"];
             });
        data.RemoveColumn("DisplayPreparation", "OrderedItemsRequestedAt");
    }
}
