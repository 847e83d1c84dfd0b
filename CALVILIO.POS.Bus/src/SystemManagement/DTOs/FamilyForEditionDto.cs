/*
 * Holds a product family under edit, with its translatable name, style, products, major group and
 * parent family, along with lists of the groups, families and POS groups to choose from. Equality
 * compares identity, name, style, flags, print order, the major group and two arrays. GetHashCode
 * mixes those same members, so instances that compare equal also hash alike.
 */
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class FamilyForEditionDTO : IWithIdentity, IStylableForEditionDTO, IAssignableDTOToPosGroups
    {   
        public FamilyForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            Style = new StyleForEditionDTO();
            FamilyProducts = new ProductInGroupDTO[0];
            ShowInPos = true;
            MajorGroup = new MajorGroupInListDTO();
            ExistingMajorGroups = new MajorGroupInListDTO[0];
            ExistingParentFamilies = new FamilyInListDTO[0];
            ParentFamily = new FamilyInListDTO();
            ShowInMenuConfiguration = true;
            ValidForAllPosGroups = true;
            ValidPosGroups = new PosGroupInListDTO[0];
            ExistingPosGroups = new PosGroupInListDTO[0];
            InvoicePrintOrder = 0;
        }

        public int Id { get; set; }

        public TranslatableStringDTO Name { get; set; }

        public StyleForEditionDTO Style { get; set; }

        public ProductInGroupDTO[] FamilyProducts { get; set; }

        public bool ShowInPos { get; set; }

        public MajorGroupInListDTO MajorGroup { get; set; }

        public MajorGroupInListDTO[] ExistingMajorGroups { get; set; }

        public FamilyInListDTO[] ExistingParentFamilies { get; set; }

        public FamilyInListDTO ParentFamily { get; set; }

        public bool ShowInMenuConfiguration { get; set; }

        public bool ValidForAllPosGroups { get; set; }
        
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        
        public int InvoicePrintOrder { get; set; }

        /// <summary>
        /// Typed comparison: null is never equal, and the same reference always is. ParentFamily,
        /// ExistingParentFamilies, ValidForAllPosGroups, ValidPosGroups and ExistingPosGroups are
        /// not compared, so two instances differing only there count as equal. Arrays go through
        /// the StrictEquals extension rather than reference comparison.
        /// </summary>
        public bool Equals(FamilyForEditionDTO obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return
                obj.Id == Id
                && Equals(obj.Name, Name)
                && Equals(ShowInPos, obj.ShowInPos)
                && Equals(obj.Style, Style)
                && obj.FamilyProducts.StrictEquals(FamilyProducts)
                && Equals(obj.MajorGroup, MajorGroup)
                && obj.ExistingMajorGroups.StrictEquals(ExistingMajorGroups) 
                && ShowInMenuConfiguration == obj.ShowInMenuConfiguration
                && InvoicePrintOrder == obj.InvoicePrintOrder;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact runtime type FamilyForEditionDTO, so an instance of a derived
            // class never equals one of this class.
            return obj.GetType() == typeof(FamilyForEditionDTO) && Equals((FamilyForEditionDTO)obj);
        }

        /// <summary>
        /// Arrays contribute only their length, with null counting as 0. Instances whose arrays
        /// have the same length but different elements therefore still hash alike. Example: Id 5
        /// and a null Name give (5 * 397) ^ 0 = 1985 before the next step. unchecked lets the
        /// multiplications wrap instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = Id;
                result = (result * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                result = (result * 397) ^ (Style != null ? Style.GetHashCode() : 0);
                result = (result * 397) ^ ShowInPos.GetHashCode();
                result = (result * 397) ^ ShowInMenuConfiguration.GetHashCode();
                result = (result * 397) ^ (FamilyProducts != null ? FamilyProducts.Length : 0);
                result = (result * 397) ^ (MajorGroup != null ? MajorGroup.GetHashCode() : 0);
                result = (result * 397) ^ (ExistingMajorGroups != null ? ExistingMajorGroups.Length : 0);
                result = (result * 397) ^ InvoicePrintOrder.GetHashCode();
                return result;
            }
        }

    }
}
