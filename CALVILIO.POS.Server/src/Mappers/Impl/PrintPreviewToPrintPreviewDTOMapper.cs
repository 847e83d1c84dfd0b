/*
 * Converts a print preview into its transport DTO by dispatching on TemplateType. ESC/POS previews
 * carry their text preview and column count, and RDL previews carry their base64 images. Each
 * branch fills only its own template's fields.
 */
using System;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;


namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PrintPreviewToPrintPreviewDTOMapper : IMapper<PrintPreview, CALVILIO.POS.Bus.Printing.DTOs.PrintPreviewDTO>
    {
        public CALVILIO.POS.Bus.Printing.DTOs.PrintPreviewDTO Map(PrintPreview source)
        {
            // The branch casts to the subtype that matches TemplateType, so an object whose
            // runtime type does not match its TemplateType throws InvalidCastException.
            switch (source.TemplateType)
            {
                case PrintTemplateType.EscPos: return Map((EscPosPrintPreview)source);
                case PrintTemplateType.Rdl: return Map((RdlPrintPreview)source);
                // Any TemplateType other than EscPos or Rdl throws instead of returning a partial
                // DTO.
                default: throw new ArgumentOutOfRangeException("source");
            }
        }

        /// <summary>
        /// RdlBase64Images is left unset for ESC/POS previews.
        /// </summary>
        private static CALVILIO.POS.Bus.Printing.DTOs.PrintPreviewDTO Map(EscPosPrintPreview source)
        {
            return new CALVILIO.POS.Bus.Printing.DTOs.PrintPreviewDTO
                       {
                           TemplateType = PrintTemplateType.EscPos,
                           EscPosPreview = source.Preview,
                           EscPosNumberOfColumns = source.NumberOfColumns
                       };
        }
        
        /// <summary>
        /// The ESC/POS preview and column fields are left unset for RDL previews.
        /// </summary>
        private static CALVILIO.POS.Bus.Printing.DTOs.PrintPreviewDTO Map(RdlPrintPreview source)
        {
            return new CALVILIO.POS.Bus.Printing.DTOs.PrintPreviewDTO
            {
                TemplateType = PrintTemplateType.Rdl,
                RdlBase64Images = source.Base64Images
            };
        }
    }
}
