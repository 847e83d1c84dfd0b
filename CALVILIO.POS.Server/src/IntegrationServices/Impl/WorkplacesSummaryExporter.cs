/*
 * Exports an organization summary: each workplace with its point-of-sale groups, the points of
 * sale in each group, and the warehouses usable by those groups. All points of sale and all
 * warehouses are loaded in two queries. The nesting is then built in memory, grouped by workplace
 * and ordered by Id at every level, with each deletion date turned into an optional value.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    public class WorkplacesSummaryExporter<TDocument> : MasterDataExporter<TDocument, OrganizationWorkplaceModel>
    {
        public WorkplacesSummaryExporter(IModelWriter<TDocument> writer) : base(writer) { }

        protected override string ElementName => "WorkplacesSummary";

        /// <summary>
        /// Only workplaces that have at least one point of sale appear, since the tree is built by
        /// grouping points of sale. The projection is a deferred LINQ query over lists already
        /// loaded, so it is built only when the result is enumerated.
        /// </summary>
        protected override IEnumerable<OrganizationWorkplaceModel> GetItemsToExport(ExportMasterDataParamsDTO @params)
        {
            var allPointsOfSale = UnitOfWork.CurrentSession.QueryOver<PosBase>().List();
            var allWarehouses = UnitOfWork.CurrentSession.QueryOver<Warehouse>().List();

            return allPointsOfSale.GroupBy(x => x.Workplace).OrderBy(x => x.Key.Id)
                .Select(workplaceGroup =>
                {
                    // Distinct groups of this workplace, ordered by Id. A group with no points of
                    // sale here cannot appear.
                    var posGroups = workplaceGroup.Select(x => x.Group).Distinct().OrderBy(x => x.Id).ToArray();
                    // A warehouse is listed if it is valid for any of the workplace's groups. It
                    // can therefore appear under several workplaces when its groups span them.
                    var warehouses = allWarehouses.Where(warehouse => posGroups.Any(posGroup => warehouse.IsValidForPosGroup(posGroup.Id))).OrderBy(x => x.Id).ToArray();
                    
                    return new OrganizationWorkplaceModel
                    {
                        Id = workplaceGroup.Key.Id,
                        Name = workplaceGroup.Key.Name,
                        DeletionDate = workplaceGroup.Key.DeletionDate.AsOptional("DeletionDate"),
                        PosGroups = posGroups.Select(posGroup => new OrganizationPosGroupModel
                        {
                            Id = posGroup.Id,
                            Name = posGroup.Name,
                            DeletionDate = posGroup.DeletionDate.AsOptional("DeletionDate"),
                            PointsOfSale = workplaceGroup.Where(pos => pos.Group == posGroup).OrderBy(x => x.Id).Select(pos => new OrganizationPosModel
                            {
                                Id = pos.Id, Name = pos.Name,
                                DeletionDate = pos.DeletionDate.AsOptional("DeletionDate")
                            }).ToArray()
                        }).ToArray(),
                        Warehouses = warehouses.Select(warehouse => new OrganizationWarehouseModel
                        {
                            Id = warehouse.Id, Name = warehouse.Name,
                            DeletionDate = warehouse.DeletionDate.AsOptional("DeletionDate")
                        }).ToArray()
                    };
                });
        }
    }

    [SerializeAs("WorkplaceSummary")]
    public class OrganizationWorkplaceModel
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
        /// <summary>
        /// Each array element is written with the name given here, so a workplace holds repeated
        /// PosGroup and Warehouse child elements.
        /// </summary>
        [SerializeAsArray(ElementName = "PosGroup")]
        public OrganizationPosGroupModel[] PosGroups { get; set; }
        [SerializeAsArray(ElementName = "Warehouse")] 
        public OrganizationWarehouseModel[] Warehouses { get; set; }
    }

    [SerializeAs("Warehouse")] 
    public class OrganizationWarehouseModel
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
    }

    [SerializeAs("PosGroup")]
    public class OrganizationPosGroupModel
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
        [SerializeAsArray(ElementName = "PointOfSale")]
        public OrganizationPosModel[] PointsOfSale { get; set; }
    }

    [SerializeAs("PointOfSale")]
    public class OrganizationPosModel
    {
        public Int32 Id { get; set; }
        public String Name { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
    }
}
