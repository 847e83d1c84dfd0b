/*
 * A DescriptionAttribute that keeps only a resource name and resolves Description on each read
 * with no language given. EnumExtensions reads ResName to look the text up in a specific language.
 */
using System.ComponentModel;

namespace CALVILIO.POS.Common.Localization
{
    public class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        public LocalizableDescriptionAttribute(string resName)
        {
            ResName = resName;
        }

        public override string Description => Localize.TextByResName(ResName);
        
        public string ResName { get; }
    }
}
