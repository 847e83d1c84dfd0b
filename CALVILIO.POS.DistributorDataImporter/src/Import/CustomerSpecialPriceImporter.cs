/*
 * Replaces each customer's special prices for a sale format with the values from the imported
 * rows. For each row, the code finds the sale format by name and every non-deleted customer with
 * the given fiscal name, then checks that no price is negative. For each matched customer it
 * deletes the existing special price for that sale format, and adds a new one if the row has any
 * price. A failed lookup or a negative price throws ArgumentException and stops the import at that
 * row, after earlier rows have been flushed.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class CustomerSpecialPriceImporter : IImporter
{
    private readonly ICustomerSpecialPriceRepository repository;

    public CustomerSpecialPriceImporter(ICustomerSpecialPriceRepository repository)
    {
        this.repository = repository;
    }

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        foreach (var row in data.GetCustomerSpecialPrices())
        {
            tracker.DescribeCurrentItemInProgress("Precio Especial: {0}/{1}", row.CustomerName, row.SaleFormatName);
            var saleFormat = GetSaleFormat(row.SaleFormatName);
            var customers = GetCustomers(row.CustomerName);

            // Validation runs after both lookups, so a missing customer or sale format is reported
            // before a negative price. It also runs before any delete, so an invalid row leaves
            // its customers' existing prices in place.
            AssertPricesAreValid(row);

            customers.Each(customer =>
            {
                // The delete happens on every pass. A row where none of HasMainPrice,
                // HasAddinPrice or HasMenuItemPrice is true therefore only clears the customer's
                // special price for this sale format.
                repository.DeleteBySaleFormatIdAndCustomerId(saleFormat.Id, customer.Id);
                if (row.HasMainPrice || row.HasAddinPrice || row.HasMenuItemPrice)
                {
                    // hacemos flush para que el indice unique no falle
                    UnitOfWork.CurrentSession.Flush();
                    repository.Add(new CustomerSpecialPrice(saleFormat.Id, customer.Id, row.Main, row.MenuItem, row.Addin));
                }
                // This flush also runs when nothing was added, so the delete reaches the database
                // before the next customer or row.
                UnitOfWork.CurrentSession.Flush();
            });
        }
    }

    /// <summary>
    /// Each of the three prices is optional and may be zero. Only a negative value throws, and the
    /// message names which price failed.
    /// </summary>
    private void AssertPricesAreValid(CustomerSpecialPriceRow row)
    {
        if (row.Main.HasValue) {
            if (row.Main.Value < 0) {
                throw new System.ArgumentException($"El precio especial como principal para cliente '{row.CustomerName}' y Formato de Venta '{row.SaleFormatName}' es negativo.");
            }
        }

        if (row.Addin.HasValue) {
            if (row.Addin.Value < 0) {
                throw new System.ArgumentException($"El precio especial como añadido para cliente '{row.CustomerName}' y Formato de Venta '{row.SaleFormatName}' es negativo.");
            }
        }

        if (row.MenuItem.HasValue) {
            if (row.MenuItem.Value < 0) {
                throw new System.ArgumentException($"El precio especial como complemento de menú para cliente '{row.CustomerName}' y Formato de Venta '{row.SaleFormatName}' es negativo.");
            }
        }
    }

    /// <summary>
    /// A fiscal name can match several non-deleted customers, and each of them receives the same
    /// special price. No match throws.
    /// </summary>
    private static Customer[] GetCustomers(string customerName)
    {
        var customers = UnitOfWork.CurrentSession
            .Query<Customer>()
            .Where(x => x.FiscalName == customerName && x.DeletionDate == null)
            .ToList();
        if (customers.Count == 0)
        {
            throw new System.ArgumentException("No existe ningún cliente {0}".F(customerName));
        }
        return customers.ToArray();
    }

    /// <summary>
    /// The query has no ordering, so if several non-deleted sale formats share a name, which one is
    /// returned is not fixed.
    /// </summary>
    private static SaleFormat GetSaleFormat(string saleFormatName)
    {
        var saleFormat = UnitOfWork.CurrentSession
            .Query<SaleFormat>()
            .FirstOrDefault(x => x.Name == saleFormatName && x.DeletionDate == null);
        if (saleFormat == null)
        {
            throw new System.ArgumentException("No existe el formato de venta {0}".F(saleFormatName));
        }
        return saleFormat;
    }
}
