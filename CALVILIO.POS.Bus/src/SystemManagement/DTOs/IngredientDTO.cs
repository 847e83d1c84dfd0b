/*
 * Id and name of an ingredient, with value equality on both. Equals(object) demands the exact type
 * IngredientDTO, so derived instances never match. The hash multiplies Id by 397 and XORs in the
 * name's hash, with a null name counting as 0.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class IngredientDTO
    {
        public IngredientDTO() { 

            Id = 0;
            Name = "";
        }

        public int Id { get; set; }

        public string Name { get; set; }
    
        public bool Equals(IngredientDTO other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The static object.Equals handles a null Name on either side.
            return other.Id == Id && Equals(other.Name, Name);

        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != typeof(IngredientDTO))
                return false;

            return Equals((IngredientDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (Id * 397) ^ (Name != null ? Name.GetHashCode() : 0);
            }
        }
    }
}
