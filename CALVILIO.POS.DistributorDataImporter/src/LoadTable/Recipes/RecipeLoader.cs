/*
 * Connects the recipe validators to TableLoader. The pattern has no anchors, so any name that
 * merely contains either word matches.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.Recipes
{
    public class RecipeLoader : TableLoader<RecipeRow>
    {
        public RecipeLoader()
            : base(new RecipeColumnsValidator(), new RecipeRowValidator())
        {
        }

        protected override string TableRegexPattern => "(escandallo)|(recipe)";

        protected override RecipeRow CreateRow(DataRow row) => new(row);
    }
}
