using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    /// <summary>
    /// Response carrying the family loaded for editing.
    /// </summary>
    [TypeScriptMessage]
    public class EditFamilyResponse : EditResponse<FamilyForEditionDTO>
    {
        /// <summary>
        /// Data defaults to an empty DTO so it is never null.
        /// </summary>
        public EditFamilyResponse()
        {
            // Casting for exclude this property of typescript message generation
            Data = new FamilyForEditionDTO();
        }
        /// <summary>
        /// Overridden so the payload type is concrete.
        /// </summary>
        public override FamilyForEditionDTO Data { get; set; }
    }
}
