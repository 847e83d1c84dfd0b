/*
 * Carries one preparation order read from a PreparationOrder element for the importer.
 */
using System;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    [SerializeAs("PreparationOrder")]
    public class PreparationOrderModel
    {
        public PreparationOrderModel()
        {
            // DeletionDate starts as NotFound, so an absent element is told apart from a present
            // empty date when it reaches SortExpression and UpdateDeletionDate.
            DeletionDate = XOptionalNullable<DateTime>.NotFound("DeletionDate");
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
        public bool CanBeRequested { get; set; }
        public XOptional<bool> OnRequestedStartPreparation { get; set; }
        public XOptional<bool> OnPendingPreparationStartCooking { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
    }
}
