/*
 * Carries one preparation type, with its id, name and optional deletion date, read from a
 * PreparationType element.
 */
using System;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    [SerializeAs("PreparationType")]
    public class PreparationTypeModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
    }
}
