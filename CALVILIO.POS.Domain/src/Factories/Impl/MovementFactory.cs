/*
 * Turns warehouse and sales documents into stock movements. Each public CreateFrom maps a
 * document's lines to MovementBuilder entries holding date, warehouse, source, product id and a
 * quantity function, and all of them funnel into CreateMovementsFrom. That method drops builders
 * whose product is not found or has stock control mode No, then expands the rest. A product whose
 * origin is RecipeAuto is broken down recursively into its recipe ingredients; any other product
 * yields one movement, booked against its alternative stock product when it has one. The sign
 * carries the direction: entries keep the line quantity, while sales, losses and transfer
 * departures negate it.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Factories.Impl;

/// <summary>
/// Both repositories are only read. Sale formats resolve ticket products to product ids, and
/// products decide stock control, recipes and alternative stock products.
/// </summary>
public class MovementFactory(IProductRepository productRepository, ISaleFormatRepository saleFormatRepository) : IMovementFactory
{
    private readonly IProductRepository productRepository = productRepository;
    private readonly ISaleFormatRepository saleFormatRepository = saleFormatRepository;

    /// <summary>
    /// Each purchase line enters the note's warehouse converted to base units, e.g. 2 purchase
    /// units with a UnitToBaseFactor of 12 give a movement of +24.
    /// </summary>
    public IList<Movement> CreateFrom(IncomingDeliveryNote note)
    {
        IEnumerable<MovementBuilder> movements = note.Lines.Select(line => new MovementBuilder
        {
            Date = note.Date,
            WarehouseId = note.Warehouse.Id,
            Source = MovementSource.From(note, line),
            ProductId = line.Product.Id,
            ProductName = line.Product.Name,
            MovementQuantityCalculator = product => line.QuantityInPurchaseUnit * line.Product.Unit.UnitToBaseFactor,
            ColorId = Equals(line.Product.Color, Color.Null) ? null : line.Product.Color.Id,
            SizeId = Equals(line.Product.Size, Size.Null) ? null : line.Product.Size.Id,
            RemovedIngredients = []
        });
        return CreateMovementsFrom(movements);
    }

    /// <summary>
    /// The inventory difference is taken as is, with no unit factor applied. A DifferenceInSaleUnit
    /// of -3 yields -3, and a line with no difference still yields a zero-quantity movement.
    /// </summary>
    public IList<Movement> CreateFrom(Inventory inventory)
    {
        IEnumerable<MovementBuilder> movements = inventory.Lines.Select(line => new MovementBuilder
        {
            Date = inventory.Date,
            WarehouseId = inventory.Warehouse.Id,
            Source = MovementSource.From(inventory, line),
            ProductId = line.Product.Id,
            ProductName = line.Product.Name,
            MovementQuantityCalculator = product => line.DifferenceInSaleUnit,
            ColorId = Equals(line.Product.Color, Color.Null) ? null : line.Product.Color.Id,
            SizeId = Equals(line.Product.Size, Size.Null) ? null : line.Product.Size.Id,
            RemovedIngredients = []
        });
        return CreateMovementsFrom(movements);
    }

    /// <summary>
    /// Falls back to 0 when the sale format lookup yields no value. The resulting id still goes
    /// through CanBuildUsing, which keeps it only if the product repository finds a
    /// stock-controlled product for it.
    /// </summary>
    private int GetProductIdFromSaleFormatId(int saleFormatId)
    {
        return saleFormatRepository.FindById(saleFormatId).ToMaybe()
            .Convert(x => x.Product.Id)
            .GetValueOr(0);
    }

    /// <summary>
    /// A delivery note books its ticket's lines on the note's business day rather than on a date
    /// taken from the ticket.
    /// </summary>
    public IList<Movement> CreateFrom(DeliveryNote note)
    {
        return CreateFrom(note.Ticket, note.BusinessDay);
    }

    /// <summary>
    /// Every sold product, meaning the line's main product and each of its addins, becomes one
    /// builder. Addins reuse the line's source, warehouse and removed ingredients.
    /// </summary>
    public IList<Movement> CreateFrom(Ticket source, DateTime movementDate)
    {
        IEnumerable<MovementBuilder> fromTicketLines = source.Lines.Select(line => CreateBuilder(source, movementDate, line, line.Product));
        IEnumerable<MovementBuilder> fromTicketLineAddins = source.Lines.SelectMany(line => line.Addins,
                                                                                    (line, addin) => CreateBuilder(source, movementDate, line, addin));

        // OrderBy is a stable sort, so for a given LineId the main product's builders stay ahead
        // of its addins' because the main products were concatenated first.
        IOrderedEnumerable<MovementBuilder> allLines = fromTicketLines.Concat(fromTicketLineAddins)
                                                                      .OrderBy(p => p.Source.LineId);
        return CreateMovementsFrom(allLines);
    }

    /// <summary>
    /// Each stock change type has its own handler. A type not listed throws before any line is
    /// read.
    /// </summary>
    public IList<Movement> CreateFrom(StockChange source)
    {
        switch (source.Type)
        {
            case StockChangeType.Transfer:
                return CreateFromStockChangeTransfer(source);
            case StockChangeType.Variation:
                return CreateFromStockChangeVariation(source);
            case StockChangeType.Loss:
                return CreateFromStockChangeLoss(source);
            default:
                throw new ArgumentException("La variación de Stock de tipo {0} no es válida".F(source.Type));
        }
    }

    /// <summary>
    /// A Draft transfer produces nothing. A Received one produces an entry into ToWarehouse dated
    /// on the reception date plus a departure from FromWarehouse dated on the change's date. Any
    /// other state produces only the departure, so stock leaves the origin before it reaches the
    /// destination.
    /// </summary>
    private IList<Movement> CreateFromStockChangeTransfer(StockChange source)
    {
        IEnumerable<MovementBuilder> movements = Enumerable.Empty<MovementBuilder>();

        if (source.TransferDetails.State == TransferState.Draft)
        {
            return new List<Movement>(Enumerable.Empty<Movement>());
        }

        // ReceptionDate must hold a value once the transfer is Received, because .Value is read
        // when these builders are enumerated inside CreateMovementsFrom.
        if (source.TransferDetails.State == TransferState.Received)
        {
            movements = movements.Concat(source.Lines.Select(line => new MovementBuilder
            {
                Source = MovementSource.From(source, line),
                WarehouseId = source.ToWarehouse.Id,
                Date = source.TransferDetails.ReceptionDate.Value,
                MovementQuantityCalculator = product => line.Quantity * line.Product.Unit.UnitToBaseFactor,
                ProductId = line.Product.Id,
                ProductName = line.Product.Name,
                ColorId = Equals(line.Product.Color, Color.Null) ? null : line.Product.Color.Id,
                SizeId = Equals(line.Product.Size, Size.Null) ? null : line.Product.Size.Id,
                RemovedIngredients = []
            }));
        }

        // Departure from the origin warehouse: 5 units with factor 1 become -5. This half is added
        // whenever the transfer is not Draft.
        movements = movements.Concat(source.Lines.Select(line => new MovementBuilder
        {
            Source = MovementSource.From(source, line),
            WarehouseId = source.TransferDetails.FromWarehouse.Id,
            Date = source.Date,
            MovementQuantityCalculator = product => -1 * line.Quantity * line.Product.Unit.UnitToBaseFactor,
            ProductId = line.Product.Id,
            ProductName = line.Product.Name,
            ColorId = Equals(line.Product.Color, Color.Null) ? null : line.Product.Color.Id,
            SizeId = Equals(line.Product.Size, Size.Null) ? null : line.Product.Size.Id,
            RemovedIngredients = []
        }));

        return CreateMovementsFrom(movements);
    }



    /// <summary>
    /// A variation is booked into ToWarehouse with the line's own sign, so positive lines add stock
    /// and negative lines remove it.
    /// </summary>
    private IList<Movement> CreateFromStockChangeVariation(StockChange source)
    {
        IEnumerable<MovementBuilder> movements = Enumerable.Empty<MovementBuilder>();

        movements = movements.Concat(source.Lines.Select(line => new MovementBuilder
        {
            Source = MovementSource.From(source, line),
            WarehouseId = source.ToWarehouse.Id,
            Date = source.Date,
            MovementQuantityCalculator = product => line.Quantity * line.Product.Unit.UnitToBaseFactor,
            ProductId = line.Product.Id,
            ProductName = line.Product.Name,
            ColorId = Equals(line.Product.Color, Color.Null) ? null : line.Product.Color.Id,
            SizeId = Equals(line.Product.Size, Size.Null) ? null : line.Product.Size.Id,
            RemovedIngredients = []
        }));

        return CreateMovementsFrom(movements);
    }

    /// <summary>
    /// A loss negates the line quantity: a quantity of 4 with factor 2 gives -8 in ToWarehouse.
    /// </summary>
    private IList<Movement> CreateFromStockChangeLoss(StockChange source)
    {
        IEnumerable<MovementBuilder> movements = Enumerable.Empty<MovementBuilder>();

        movements = movements.Concat(source.Lines.Select(line => new MovementBuilder
        {
            Source = MovementSource.From(source, line),
            WarehouseId = source.ToWarehouse.Id,
            Date = source.Date,
            MovementQuantityCalculator = product => line.Quantity * line.Product.Unit.UnitToBaseFactor * -1,
            ProductId = line.Product.Id,
            ProductName = line.Product.Name,
            ColorId = Equals(line.Product.Color, Color.Null) ? null : line.Product.Color.Id,
            SizeId = Equals(line.Product.Size, Size.Null) ? null : line.Product.Size.Id,
            RemovedIngredients = []
        }));

        return CreateMovementsFrom(movements);
    }

    /// <summary>
    /// Production lines are already in stock units and set no colour or size, so ColorId and SizeId
    /// stay null.
    /// </summary>
    public IList<Movement> CreateFrom(Production production)
    {
        IEnumerable<MovementBuilder> movements = Enumerable.Empty<MovementBuilder>();

        movements = movements.Concat(production.Lines.Select(line => new MovementBuilder
        {
            Source = MovementSource.From(production, line),
            WarehouseId = production.Warehouse.Id,
            Date = production.Date,
            MovementQuantityCalculator = product => line.QuantityInStockUnit,
            ProductId = line.Product.Id,
            ProductName = line.Product.Name,
            RemovedIngredients = []
        }));
        return CreateMovementsFrom(movements);
    }

    /// <summary>
    /// Computes what a single ticket line would move without any document. The date is
    /// DateTime.MinValue, the source is a bare sale, and the line's addins are not included.
    /// </summary>
    public IList<Movement> CreateSimulatedMovements(TicketLine line)
    {
        MovementBuilder movementBuilder = CreateBuilder(line);
        return CreateMovementsFrom([movementBuilder]);
    }

    private MovementBuilder CreateBuilder(TicketLine line)
    {
        return new MovementBuilder
        {
            Date = DateTime.MinValue,
            Source = MovementSource.Sale(),
            ProductId = GetProductIdFromSaleFormatId(line.Product.SaleFormatId),
            ProductName = line.Product.ProductName,
            MovementQuantityCalculator = x => -1 * line.Quantity * line.Product.SaleFormatRatio,
            WarehouseId = line.WarehouseId,
            ColorId = Equals(line.Product.Color, Color.Null) ? null : line.Product.Color.Id,
            SizeId = Equals(line.Product.Size, Size.Null) ? null : line.Product.Size.Id,
            RemovedIngredients = line.RemovedIngredients
        };
    }

    /// <summary>
    /// The quantity uses the line's Quantity even when product is an addin. An addin therefore
    /// moves as many units as its line, each scaled by the addin's own SaleFormatRatio, e.g. 3
    /// units at ratio 0.5 give -1.5.
    /// </summary>
    private MovementBuilder CreateBuilder(Ticket source, DateTime movementDate, TicketLine line, SoldProduct product)
    {
        return new MovementBuilder
        {
            Date = movementDate,
            WarehouseId = line.WarehouseId,
            Source = MovementSource.From(source, line),
            ProductId = GetProductIdFromSaleFormatId(product.SaleFormatId),
            ProductName = product.ProductName,
            MovementQuantityCalculator = x => -1 * line.Quantity * product.SaleFormatRatio,
            ColorId = Equals(product.Color, Color.Null) ? null : product.Color.Id,
            SizeId = Equals(product.Size, Size.Null) ? null : product.Size.Id,
            RemovedIngredients = line.RemovedIngredients
        };
    }

    /// <summary>
    /// Filtering happens before expansion, so a top-level product that is missing or has
    /// StockControlMode.No yields nothing, its recipe included. Builders are enumerated lazily up
    /// to ToList, so repository lookups, recipe recursion, Check failures and cycle exceptions all
    /// happen inside this call.
    /// </summary>
    private IList<Movement> CreateMovementsFrom(IEnumerable<MovementBuilder> builders)
    {
        return builders.Where(x => x.CanBuildUsing(productRepository))
                       .SelectMany(x => x.BuildUsing(productRepository))
                       .ToList();
    }

    /// <summary>
    /// Holds what is known about one document line or recipe ingredient before it becomes
    /// movements. The quantity is a function so that a recipe child can wrap its parent's function
    /// and scale the result.
    /// </summary>
    private class MovementBuilder
    {
        public MovementSource Source;
        public DateTime Date;
        public int WarehouseId;
        public int ProductId;
        public int? SizeId;
        public int? ColorId;
        public string ProductName;
        public RemovedIngredient[] RemovedIngredients;
        /// <summary>
        /// Receives the product the movement is booked against. The top-level functions ignore it,
        /// and recipe children pass it through to their parent's function.
        /// </summary>
        public Func<Product, decimal> MovementQuantityCalculator;

        /// <summary>
        /// A builder is usable only when its product exists and its StockControlMode is something
        /// other than No.
        /// </summary>
        public bool CanBuildUsing(IProductRepository repository)
        {
            Product product = repository.FindProductById(ProductId);
            return product != null && product.StockControlMode != CALVILIO.POS.Common.Restaurant.StockControlMode.No;
        }

        /// <summary>
        /// Product ids of the recipe parents above this builder, outermost first; empty for a
        /// builder made from a document line.
        /// </summary>
        private IList<int> pathToCurrentProduct = [];

        /// <summary>
        /// Example: A's recipe holds B and B's recipe holds A. The builder for A has path [], its
        /// child B has [A], and B's child A has [A, B], which already contains A. This throws with
        /// the ids joined as A --&gt; B --&gt; A in the message.
        /// </summary>
        private void AssertThereIsNoCyclicRecipe()
        {
            if (!pathToCurrentProduct.Contains(ProductId))
            {
                return;
            }

            string errorMessage = string.Join(" --> ", pathToCurrentProduct.Concat([ProductId]).Select(x => x.ToString()).ToArray());

            throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_MOVEMENTS_CANNOT_BE_GENERATED_BECAUSE_RECIPE_HAS_CYCLES, ProductName, errorMessage));
        }

        /// <summary>
        /// Call only after CanBuildUsing returned true, as the product fetched here is read without
        /// a null check.
        /// </summary>
        public IEnumerable<Movement> BuildUsing(IProductRepository repository)
        {
            AssertThereIsNoCyclicRecipe();
            Product product = repository.FindProductById(ProductId);
            return product.Origin != ProductOrigin.RecipeAuto
                       ? BuildFromSimpleProduct(product)
                       : BuildFromProductWithRecipe(repository, product, MovementQuantityCalculator);
        }


        /// <summary>
        /// Each ingredient not listed in RemovedIngredients becomes a child builder with the same
        /// date, warehouse and source, one level deeper in the path. The child's quantity is the
        /// parent quantity × TotalQuantityInSaleUnits / the recipe unit's UnitToBaseFactor, passed
        /// to the aliased Math.Round with 3. For example, -2 sold with 0.25 per recipe and factor 1
        /// gives -0.5.
        /// </summary>
        private IEnumerable<Movement> BuildFromProductWithRecipe(IProductRepository repository, Product product, Func<Product, decimal> quantityCalculator)
        {
            // Removal matches ingredient product ids and applies only at this level. Child
            // builders get an empty list, so a removal does not reach nested recipes.
            IEnumerable<int> removedIngredientIds = RemovedIngredients.Select(x => x.ProductId);
            foreach (RecipeItem theIngredient in product.Recipe.Where(x => !removedIngredientIds.Contains(x.Product.Id)))
            {
                // A fresh list per child keeps sibling branches from seeing each other's ids. The
                // same ingredient may appear in two branches without counting as a cycle.
                var pathToChildProduct = pathToCurrentProduct.Concat([product.Id]).ToList();
                var builder = new MovementBuilder
                {
                    pathToCurrentProduct = pathToChildProduct,
                    Date = Date,
                    WarehouseId = WarehouseId,
                    Source = Source,
                    MovementQuantityCalculator = x => Math.Round(quantityCalculator(x) * theIngredient.TotalQuantityInSaleUnits / product.Recipe.Unit.UnitToBaseFactor, 3),
                    ProductId = theIngredient.Product.Id,
                    ProductName = theIngredient.Product.Name,
                    RemovedIngredients = []
                };
                // Ingredients that are not found or lack stock control are skipped here, just as
                // top-level builders are in CreateMovementsFrom. Children set no size or colour,
                // so their movements have null SizeId and ColorId.
                if (builder.CanBuildUsing(repository))
                {
                    foreach (Movement item in builder.BuildUsing(repository))
                    {
                        yield return item;
                    }
                }
            }
        }

        /// <summary>
        /// Books one movement for the product, or for its StockProduct when one is set. Because
        /// this is an iterator, the checks below run only when the result is enumerated.
        /// </summary>
        private IEnumerable<Movement> BuildFromSimpleProduct(Product product)
        {
            // A product with an alternative stock product may not use lot control and may move
            // only through stock changes or production. Any other source type fails the second
            // check.
            Check.Require(product.StockProduct == null || !product.HasLotControl,
                          "El producto {0} no puede controlar lotes porque tiene asociado un producto alternativo".F(product.Name));
            Check.Require(product.StockProduct == null || Source.Type.IsIn(MovementType.StockChange, MovementType.Production),
                          "El producto {0} no puede realizar un movimiento de tipo {1} porque tiene un producto alternativo".F(product.Name, Source.Type.GetDescription()));
            Product stockProduct = product.StockProduct ?? product;
            // Only one level of substitution is allowed: the alternative itself must not have an
            // alternative.
            Check.Ensure(stockProduct.StockProduct == null, "El producto alternativo {0} no puede controlar stock con otro producto alternativo".F(stockProduct.Name));
            // The quantity function receives the product that is actually stocked, not the one
            // named on the line.
            decimal movementQuantity = MovementQuantityCalculator(stockProduct);
            int stockProductId = stockProduct.Id;
            // With an alternative, the movement carries the alternative's name. Otherwise it
            // carries the builder's ProductName, which for tickets is the sold product's name
            // rather than Product.Name.
            string productName = product.StockProduct != null ? stockProduct.Name : ProductName;
            var stockMovementProduct = new MovementProduct(stockProductId, productName);
            yield return new Movement(Date, WarehouseId, Source, stockMovementProduct, movementQuantity, SizeId, ColorId);
        }
    }
}
