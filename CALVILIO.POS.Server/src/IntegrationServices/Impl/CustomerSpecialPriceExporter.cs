/*
 * Exports customer special prices as master data under the CustomerSpecialPrices element, turning
 * each stored CustomerSpecialPrice entity into a CustomerSpecialPriceModel for the base exporter's
 * writer. GetItemsToExport loads every price, or only those whose sale format's product is in the
 * requested category, and sorts them by customer and then sale format.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public class CustomerSpecialPriceExporter<TDocument> : MasterDataExporter<TDocument, CustomerSpecialPriceModel>
	{
        public CustomerSpecialPriceExporter(IModelWriter<TDocument> writer) : base(writer)
        {
        }

        protected override string ElementName
        {
            get { return "CustomerSpecialPrices"; }
        }

        protected override IEnumerable<CustomerSpecialPriceModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            var query = UnitOfWork
				.CurrentSession
				.CreateQuery(@"select csp
					from CustomerSpecialPrice csp");

            // The filtered query replaces the unfiltered one entirely, reaching the category
            // through SaleFormat and its Product and matching prices by SaleFormatId.
            if (@params.CategoryIdToFilterProducts.HasValue)
            {
                query = UnitOfWork.CurrentSession
                    .CreateQuery(@"select csp
					from CustomerSpecialPrice csp,
					SaleFormat sf
					inner join sf.Product p 
					left join p.Categories cat
					where csp.SaleFormatId = sf.Id and cat.Id = :categoryId")
                    .SetParameter("categoryId", @params.CategoryIdToFilterProducts);
            }

            // DistinctRootEntity collapses repeated root entities to one each; List runs the
            // query, so the ordering and mapping happen in memory, and ToArray materializes the
            // result.
            return query
                .SetResultTransformer(Transformers.DistinctRootEntity)
				.List<CustomerSpecialPrice>()
				.OrderBy(x => x.CustomerId)
				.ThenBy(x => x.SaleFormatId)
                .Select(x => new CustomerSpecialPriceModel
                {
                    CustomerId = x.CustomerId,
                    SaleFormatId = x.SaleFormatId,
                    Main = x.Main,
                    MenuItem = x.MenuItem,
                    Addin = x.Addin
                })
                .ToArray();
        }
	}
}
