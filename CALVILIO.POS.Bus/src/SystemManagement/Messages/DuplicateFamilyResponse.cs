/*
 * Response to duplicating a family, returning a FamilyForEditionDTO in Data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class DuplicateFamilyResponse : DuplicateResponse<FamilyForEditionDTO>
    {
        /// <summary>
        /// Data begins as an empty FamilyForEditionDTO, so a fresh response carries an empty family
        /// rather than null.
        /// </summary>
        public DuplicateFamilyResponse()
        {
            // Casting for exclude this property of typescript message generation
            Data = new FamilyForEditionDTO();
        }
        public override FamilyForEditionDTO Data { get; set; }
    }
}
