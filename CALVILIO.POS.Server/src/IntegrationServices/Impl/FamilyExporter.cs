/*
 * Produces the family records for a master-data export. Every family in the current session is
 * read and ordered by the display-order service for a single POS group. Each family is then
 * projected into a FamilyModel, which the base exporter hands to the writer under the "Families"
 * element. A family's position in that sorted sequence becomes its exported Order value.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class FamilyExporter<TDocument> : MasterDataExporter<TDocument, FamilyModel>
    {
        private readonly IDisplayOrderService service;
        private readonly IPosGroupRepository posGroupRepository;
       
        public FamilyExporter(IModelWriter<TDocument> writer, IDisplayOrderService service, IPosGroupRepository posGroupRepository) :
            base(writer)
        {
            this.service = service;
            this.posGroupRepository = posGroupRepository;
        }

        protected override string ElementName
        {
            get { return "Families"; }
        }

        protected override IEnumerable<FamilyModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            var families = UnitOfWork.CurrentSession.QueryOver<Domain.Catalogue.Family>().List(); 
            // First() throws when the repository returns no POS group, so an export needs at least
            // one group. Only the first group's display order is used.
            var posGroup = posGroupRepository.FindAll().First();
            var orderedFamilies = service.SortProductGroups(posGroup.Id, families).Cast<Domain.Catalogue.Family>().ToArray();

            // The indexed Select overload supplies a zero-based position, so the third family
            // after sorting is exported with Order 2. A parent equal to Family.Null is written as
            // NotFound rather than as an id.
            return orderedFamilies.Select(((family, order) => new FamilyModel
                                                              {
                                                                  Id              = family.Id,
                                                                  Name            = family.Name,
                                                                  ShowInPos       = family.ShowInPos.AsFound(nodeOrAttribute: "ShowInPos"),
                                                                  ButtonText      = family.Style.Text.AsFound(nodeOrAttribute: "ButtonText"),
                                                                  Color           = family.Style.BackColor.AsFound(nodeOrAttribute: "Color"),
                                                                  ParentFamilyId  = family.ParentFamily == Domain.Catalogue.Family.Null ? XOptionalNullable<int>.NotFound(nodeOrAttribute: "ParentFamilyId") : family.ParentFamily.Id.AsFound(nodeOrAttribute: "ParentFamilyId"),
                                                                  Order           = order.AsFound(nodeOrAttribute: "Order"),
                                                                  DeletionDate    = family.DeletionDate.AsOptional(nodeOrAttribute: "DeletionDate"),
                                                              }));
       }    
    }
}
