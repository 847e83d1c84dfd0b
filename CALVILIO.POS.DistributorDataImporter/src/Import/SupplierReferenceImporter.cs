/*
 * Imports supplier references. Each row names a product, a supplier (by fiscal name), a unit and a
 * reference code. The product and supplier must exist as live records, the unit must belong to the
 * measurement system of the product's stock unit, and the product–supplier regular-supplier link
 * must already exist. Any missing item throws ArgumentException. The link's reference list is then
 * replaced by a copy in which this unit's entry is added or overwritten, and the session is
 * flushed per row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using NHibernate.Linq;
using Persistence = CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
    public class SupplierReferenceImporter : IImporter
    {
        private readonly ISystemOfMeasurementRepository systemOfMeasurementRepository;
        private readonly IRegularSupplierRepository regularSupplierRepository;

        public SupplierReferenceImporter(ISystemOfMeasurementRepository systemOfMeasurementRepository, IRegularSupplierRepository regularSupplierRepository)
        {
            this.systemOfMeasurementRepository = systemOfMeasurementRepository;
            this.regularSupplierRepository = regularSupplierRepository;
        }

        public void Import(DataToImport data, GlobalProgressTracker tracker)
        {
            ImportSupplierReferences(data.GetSupplierReferencesRows(), tracker);
        }

        private void ImportSupplierReferences(IEnumerable<SupplierReferenceRow> rows, GlobalProgressTracker tracker)
        {
            foreach (var row in rows)
            {
                tracker.DescribeCurrentItemInProgress("Referencia de proveedor asociada : {0} - {1}", row.SupplierName, row.ProductName);

                // The product is resolved before the unit because GetUnit needs the product's
                // stock unit.
                var product = GetProduct(row.ProductName);
                var supplier = GetSupplier(row.SupplierName);
                var unit = GetUnit(product, row.Unit);

                var regularSupplier = GetRegularSupplier(product, supplier);
                var newReferences = AddOrUpdateReferences(regularSupplier.GetReferences(), unit, row.Reference);

                // The whole array is handed over at once, so the link's references become exactly
                // the list built by AddOrUpdateReferences.
                regularSupplier.SetSupplierReferences(newReferences);

                Persistence.UnitOfWork.CurrentSession.Flush();
            }
        }

        /// <summary>
        /// Finds the measurement system that contains the product's stock unit, then looks the unit
        /// name up only inside that system. A unit name from a different system is rejected, and so
        /// is a stock unit that has no system.
        /// </summary>
        private UnitOfMeasurement GetUnit(Product product, string unitName)
        {
            var systemOfMeasurement = systemOfMeasurementRepository.GetSystemByUnit(product.StockUnit.Id);

            if (systemOfMeasurement == null)
            {
                throw new ArgumentException($"El Sistema de medida de la unidad de medida '{product.StockUnit.Id}' no existe");
            }

            UnitOfMeasurement unit = systemOfMeasurement.GetAllUnits().FirstOrDefault(x => x.Name == unitName);

            if (unit == null)
            {
                throw new ArgumentException($"La Unidad de Medida '{unitName}' no existe en el sistema de medida '{systemOfMeasurement.Name}'");
            }

            return unit;
        }

        private Supplier GetSupplier(string name)
        {
            Supplier supplier = Persistence.UnitOfWork.CurrentSession.Query<Supplier>().FirstOrDefault(x => x.FiscalName == name && x.DeletionDate == null);

            if (supplier == null)
            {
                throw new ArgumentException("El proveedor '" + name + "' no existe");
            }

            return supplier;
        }

        private Product GetProduct(string name)
        {
            Product product = Persistence.UnitOfWork.CurrentSession.Query<Product>().FirstOrDefault(x => x.Name == name && x.DeletionDate == null);

            if (product == null)
            {
                throw new ArgumentException("El producto '" + name + "' no existe");
            }

            return product;
        }

        /// <summary>
        /// This importer never creates the product–supplier link. A row for a pair with no link
        /// throws.
        /// </summary>
        private RegularSupplier GetRegularSupplier(Product product, Supplier supplier)
        {
            var regularSupplier = regularSupplierRepository.FindBy(product.Id, supplier.Id);

            if (regularSupplier == null)
            {
                throw new ArgumentException($"El proveedor habitual '{product.Name}' - '{supplier.FiscalName}' no existe");
            }

            return regularSupplier;
        }

        /// <summary>
        /// Keys references by unit id, so each unit keeps at most one reference and existing order
        /// is kept. For example, with [(R1, box), (R2, unit)], adding (R3, box) gives [(R3, box),
        /// (R2, unit)], while (R3, pack) is appended. Only the first entry with a matching unit is
        /// replaced.
        /// </summary>
        private static SupplierReference[] AddOrUpdateReferences(IEnumerable<SupplierReference> references, UnitOfMeasurement unit, string reference)
        {
            var referencesList = new List<SupplierReference>(references);

            var newReference = new SupplierReference(reference, unit);
            var idx = referencesList.FindIndex(r => r.Unit.Id == unit.Id);

            if (idx < 0)
            {
                referencesList.Add(newReference);
            }
            else
            {
                referencesList[idx] = newReference;
            }

            return referencesList.ToArray();
        }
    }
}
