/*
 * Runs the whole import. A fixed list of importers is resolved from the Castle kernel. Each
 * importer gets the same DataToImport and GlobalProgressTracker, and they run one after another in
 * the order listed. Under a Lite license, importer types marked with NotInLiteAttribute are
 * dropped once, at construction. Import refuses data that carries errors and clears the current
 * unit-of-work session after every importer.
 */
using System;
using System.Linq;
using Castle.MicroKernel;
using CALVILIO.Common.DBC;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
	public class AllDataImporter:IAllDataImporter
	{
        /// <summary>
        /// Importers in run order, already filtered by license; the list is fixed for the life of
        /// this instance.
        /// </summary>
        private readonly IImporter[] importers;
        private readonly LicenseContainer licenseContainer;

		public AllDataImporter(IKernel kernel)
		{
		    // Must be resolved before the array below. The Where filter calls
		    // IsValidForLicenseType, which reads this field, and ToArray runs that filter right
		    // away, inside the constructor.
		    licenseContainer = kernel.Resolve<LicenseContainer>();
		    importers = new IImporter[]
		                    {
		                        kernel.Resolve<SystemOfMeasurementImporter>(),
								kernel.Resolve<CustomerImporter>(),
		                        kernel.Resolve<SizesImporter>(),
		                        kernel.Resolve<ColorsImporter>(),
		                        kernel.Resolve<ProductImporter>(),
								kernel.Resolve<BarcodeBySizeAndColorImporter>(),
		                        kernel.Resolve<RecipeImporter>(),
		                        kernel.Resolve<PaymentMethodImporter>(),
		                        kernel.Resolve<UserImporter>(),
		                        kernel.Resolve<PredefinedNotesImporter>(),
		                        kernel.Resolve<SaleCenterImporter>(),
								kernel.Resolve<SupplierImporter>(),
								kernel.Resolve<RegularSupplierImporter>(),
								kernel.Resolve<SupplierReferenceImporter>(),
								kernel.Resolve<PurchaseConditionImporter>(),
                                kernel.Resolve<DigitalMenuExtraProductInfoImporter>(),
                                kernel.Resolve<DigitalMenuExtraCategoryInfoImporter>(),
                                kernel.Resolve<CostPriceByWarehouseImporter>(),
                                kernel.Resolve<CustomerSpecialPriceImporter>()
		                    }
                .Where(x => IsValidForLicenseType(x.GetType()))
                .ToArray();
		}

        /// <summary>
        /// Any non-Lite license accepts every importer. Under Lite, only types that do not declare
        /// NotInLiteAttribute directly pass, since inherit is false.
        /// </summary>
        private bool IsValidForLicenseType(Type type)
        {
            if (licenseContainer.LicenseType != LicenseType.Lite)
                return true;
            
            object[] attributes = type.GetCustomAttributes(typeof (NotInLiteAttribute), false);
            return attributes.Length == 0;
        }

	    public void Import(DataToImport data, GlobalProgressTracker tracker)
		{
            // This precondition is checked once, before any importer runs.
            Check.Require(!data.HasErrors, "No se pueden importar datos con errores");
			foreach (var importer in importers)
			{
				importer.Import(data, tracker);
                // Cleared after every importer, the last one included. An importer that throws
                // skips this clear and stops the loop.
                UnitOfWork.CurrentSession.Clear();
			}
		}
	}

    public interface IAllDataImporter
    {
        void Import(DataToImport data, GlobalProgressTracker tracker);
    }
}
