/*
 * Carries one family between a document and the importer or exporter, serialized as a "Family"
 * element. The optional wrappers record which fields the document actually holds.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    [SerializeAs("Family")]
    public class FamilyModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public XOptional<bool> ShowInPos { get; set; }
        public XOptional<string> ButtonText { get; set; }
        public XOptional<Color> Color { get; set; }
        public XOptionalNullable<int> ParentFamilyId { get; set; }
        public XOptional<int> Order { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
    }
}
