/*
 * Catalogue tag with a name and an image id.
 */
using System;

using CALVILIO.POS.Common;

using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class ProductTag : Entity<ProductTag>
    {
        /// <summary>
        /// Default tags have an empty name and Guid.Empty as image id.
        /// </summary>
        public ProductTag() : this(string.Empty, Guid.Empty)
        {
        }

        public ProductTag(string name, Guid imageId)
        {
            Name = name;
            ImageId = imageId;
        }

        public string Name
        {
            get;
            set;
        }

        public virtual Guid ImageId
        {
            get;
            set;
        }

        /// <summary>
        /// Produces a label such as "Etiqueta Producto/3: name".
        /// </summary>
        public override string ToString()
        {
            return $"Etiqueta Producto/{this.Id}: {this.Name}";
        }
    }
}
