/*
 * Exports customer types as master data under CustomerTypes, copying each type's id, name and
 * deletion date into a CustomerTypeModel.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public class CustomerTypeExporter<TDocument> : MasterDataExporter<TDocument, CustomerTypeModel>
	{
        public CustomerTypeExporter(IModelWriter<TDocument> writer) : base(writer)
        {
        }

        protected override string ElementName
        {
            get { return "CustomerTypes"; }
        }

        /// <summary>
        /// The export parameters are ignored. List loads every CustomerType, and the Select that
        /// maps them runs only when the caller enumerates the result.
        /// </summary>
        protected override IEnumerable<CustomerTypeModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            return UnitOfWork.CurrentSession.QueryOver<CustomerType>().List().Select(preparationType => new CustomerTypeModel {
                Id = preparationType.Id,
                Name = preparationType.Name,
                DeletionDate = preparationType.DeletionDate.AsOptional("DeletionDate")
            });
        }
	}
}
