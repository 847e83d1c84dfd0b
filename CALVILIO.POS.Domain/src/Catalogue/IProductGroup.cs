/*
 * Describes a product group with identity and styling, its type, its visibility in the POS and in
 * menu configuration, its deletion state, its tags, and a membership check by POS group id.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Domain.Catalogue
{
    public interface IProductGroup : IWithIdentity, IStylable
    {
        ProductGroupType Type { get; }
        bool ShowInPos { get; }
        bool IsDeleted { get; }
        bool ShowInMenuConfiguration { get; }
        bool ContainsPosGroup(int groupId);
        string[] Tags { get; }
    }
}
