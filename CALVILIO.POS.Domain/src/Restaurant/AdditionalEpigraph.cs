/*
 * Holds a catalogue category paired with an epigraph string, both fixed once built. The public
 * constructor rejects a null category and a null or empty epigraph. The protected parameterless
 * one skips those checks and fills in Category.Null and an empty string.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class AdditionalEpigraph
    {
        private readonly Category category;
        private readonly string epigraph;

        /// <summary>
        /// Sets the null-object category and an empty epigraph, so an instance made this way has an
        /// empty Epigraph.
        /// </summary>
        protected AdditionalEpigraph()
        {
            category = Category.Null;
            epigraph = string.Empty;
        }

        public AdditionalEpigraph(Category category, string epigraph)
        {
            Check.Require(category != null, "La categoría no puede ser nula.");
            Check.Require(!string.IsNullOrEmpty(epigraph), "El epígrafe no puede ser nulo o vacío");

            this.category = category;
            this.epigraph = epigraph;
        }

        public Category Category
        {
            get { return category; }
        }

        public string Epigraph
        {
            get { return epigraph; }
        }
    }
}
