/*
 * Associates a category with an image identifier as a logically deletable entity; the empty
 * constructor leaves ImageId as Guid.Empty and Category as null.
 */
using CALVILIO.POS.Common;
  
namespace CALVILIO.POS.Domain.Catalogue {
  public class CategoryDataSheet : LogicalDeletionEntity<CategoryDataSheet> {

    public CategoryDataSheet() { }

    public CategoryDataSheet(System.Guid imageId, Category category) {
      ImageId = imageId;
      Category = category;
    }

    public virtual System.Guid ImageId { get; set; }

    public virtual Category Category { get; set; }

    public override string ToString() {
      return $"Ficha de Categoría {Id}";
    }
  }
}
