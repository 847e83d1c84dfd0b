using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a product is removed from a category.
    /// </summary>
    public class ProductCategoryRemovedEvent : DomainEvent
    {
        public ProductCategoryRemovedEvent(Category category, ProductBase product)
        {
            this.Category = category;
            this.Product = product;
        }

        public Category Category { get; private set; }
        public ProductBase Product { get; private set; }
    }
}
