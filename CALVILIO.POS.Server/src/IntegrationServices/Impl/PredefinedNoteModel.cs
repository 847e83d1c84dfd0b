/*
 * Carries one predefined note between the integration document and the importer and exporter,
 * serialized as a PredefinedNote element.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    [SerializeAs("PredefinedNote")]
    public class PredefinedNoteModel
    {
        /// <summary>
        /// Each optional starts as NotFound with its element name. A document lacking that element
        /// therefore reads as absent rather than null, and the importer leaves that field of the
        /// note unchanged.
        /// </summary>
        public PredefinedNoteModel()
        {
            DeletionDate = XOptionalNullable<DateTime>.NotFound("DeletionDate");
            ButtonText = XOptionalNullable<string>.NotFound("ButtonText");
            Color = XOptionalNullable<Color>.NotFound("Color");
            ShowInPos = XOptionalNullable<bool>.NotFound("ShowInPos");
            ShowInDigitalMenu = XOptionalNullable<bool>.NotFound("ShowInDigitalMenu");
        }
        
        public int Id { get; set; }
        public string Text { get; set; }
        public XOptionalNullable<DateTime> DeletionDate { get; set; }
        public bool ValidForAllGroups { get; set; }

        /// <summary>
        /// Family ids are declared as repeated Family elements whose Id attribute holds each id.
        /// </summary>
        [SerializeAsArray(ElementName = "Family", AttributeName = "Id")]
        public int[] ValidGroups { get; set; }
        public int Priority { get; set; }
        public XOptional<string> ButtonText { get; set; }
        public XOptional<Color> Color { get; set; }
        public XOptional<bool> ShowInPos { get; set; }
        public XOptional<bool> ShowInDigitalMenu { get; set; }
    }
}
