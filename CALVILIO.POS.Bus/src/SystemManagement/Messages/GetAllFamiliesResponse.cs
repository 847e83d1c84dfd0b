using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    /// <summary>
    /// Response listing every product family.
    /// </summary>
    [TypeScriptMessage]
    public class GetAllFamiliesResponse : GetAllResponse<FamilyInListDTO>
    {
        /// <summary>
        /// Starts with an empty array so callers can enumerate it without a null check.
        /// </summary>
        public GetAllFamiliesResponse()
        {
            // Casting for exclude this property of typescript message generation
            All = new FamilyInListDTO[0];
        }
        /// <summary>
        /// Overridden so the element type is concrete.
        /// </summary>
        public override FamilyInListDTO[] All { get; set; }
    }
}
