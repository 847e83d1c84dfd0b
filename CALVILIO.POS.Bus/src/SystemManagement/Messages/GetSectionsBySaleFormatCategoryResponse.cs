/*
 * Response message listing FamilyForSectionDTO items in Sections, so each section comes back in
 * that form; Sections starts as an empty array.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSectionsBySaleFormatCategoryResponse : PosMessages.AbstractMessage
    {
        public GetSectionsBySaleFormatCategoryResponse()
        {
            // default values
            Sections = new PosDTO.FamilyForSectionDTO[0];            
        }

        public PosDTO.FamilyForSectionDTO[] Sections { get; set; }
    }
}
