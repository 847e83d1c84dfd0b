/*
 * Imports sale-center rows. Each row's price list and warehouse are looked up by exact name in
 * lists that are loaded once before the loop. An unknown name throws ArgumentException and stops
 * the import. Otherwise the row updates the live sale center with the same name, or a new one is
 * created, and only the optional fields the row fills in are applied. The session is flushed after
 * each row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate.Linq;
using Persistence = CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
    public class SaleCenterImporter : IImporter
    {
        private readonly IPriceListRepository priceListRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IImageImporter imageImporter;

        public SaleCenterImporter(IPriceListRepository priceListRepository, IWarehouseRepository warehouseRepository, IImageImporter imageImporter)
        {
            this.priceListRepository = priceListRepository;
            this.warehouseRepository = warehouseRepository;
            this.imageImporter = imageImporter;
        }

        public void Import(DataToImport data, GlobalProgressTracker tracker)
        {
            // Both lists are fetched once and searched in memory for every row. If two entries
            // share a name, FirstOrDefault takes the first one.
            var priceLists = priceListRepository.FindAll();
            var warehouses = warehouseRepository.FindAll();

            // This is true only when exactly one workplace has no DeletionDate. With 0 or 2 live
            // workplaces it is false. The value only sets ValidForAllPosGroups on newly created
            // sale centers.
            bool isLite = Persistence.UnitOfWork.CurrentSession.Query<Workplace>().Count(x => x.DeletionDate == null) == 1;

            foreach (SaleCenterRow row in data.GetSaleCenters())
            {
                tracker.DescribeCurrentItemInProgress("Centro de venta {0}", row.Name);

                var priceList = priceLists.FirstOrDefault(p => p.Name == row.PriceList);

                if (priceList == null)
                {
                    throw new ArgumentException("No existe la tarifa {0}".F(row.PriceList));
                }

                var warehouse = warehouses.FirstOrDefault(w => w.Name == row.Warehouse);

                if (warehouse == null)
                {
                    throw new ArgumentException("No existe el almacén {0}".F(row.Warehouse));
                }

                var saleCenter = GetOrCreateSaleCenter(row, priceList, warehouse, isLite);

                // The Has* flags gate optional columns, so a column the row leaves out keeps the
                // sale center's current setting.
                if (row.HasAskForTableCompanions)
                {
                    saleCenter.AskForTableCompanions = row.WhenAskForTableCompanions;
                }

                if (row.HasAskForFriendlyName)
                {
                    saleCenter.AskForFriendlyName = row.WhenAskForFriendlyName;
                }

                SetIfNotEmpty(row.ButtonText, x => saleCenter.Style.Text = x);

                if (row.HasColor)
                {
                    saleCenter.Style.BackColor = row.Color;
                }

                if (row.HasImage)
                {
                    imageImporter.SetImage(saleCenter.Style, row.ImageFile);
                }

                // A null Priority or StartTakeOutOrderOnOpenTicket leaves the existing value
                // untouched.
                Update(row.Priority, x => saleCenter.Priority = x);
                Update(row.StartTakeOutOrderOnOpenTicket, x => saleCenter.StartTakeOutOrderOnOpenTicket = x);

                // A non-empty column replaces all current locations. For example, " Bar, ,Terraza"
                // clears the list and adds "Bar" and "Terraza": blank pieces are skipped and each
                // name is trimmed. An empty column keeps the existing locations.
                SetIfNotEmpty(row.SaleLocations, saleLocations =>
                {
                    saleCenter.RemoveAllLocations();

                    foreach (var loc in saleLocations.Split(',').Where(loc => !string.IsNullOrWhiteSpace(loc)))
                    {
                        saleCenter.AddLocation(new SaleLocation(loc.Trim()));
                    }
                });

                // Flushing here writes each sale center's changes to the database before the next
                // row is read.
                Persistence.UnitOfWork.CurrentSession.Flush();
            }
        }

        /// <summary>
        /// Unwraps a nullable value and calls the setter only when it holds a value.
        /// </summary>
        private void Update<T>(T? maybeValue, Action<T> toUpdate) where T : struct
        {
            if (maybeValue.HasValue)
            {
                toUpdate(maybeValue.Value);
            }
        }

        /// <summary>
        /// Matches the first non-deleted sale center with exactly this name. An existing one has
        /// its warehouse and current price list reassigned, but its ValidForAllPosGroups is not
        /// changed. A new one starts with a default InactivityConfiguration and is saved to the
        /// session.
        /// </summary>
        private static SaleCenter GetOrCreateSaleCenter(SaleCenterRow row, PriceList priceList, Domain.Warehouse.Warehouse warehouse, bool validForAllPosGroups)
        {
            var saleCenter = Persistence.UnitOfWork.CurrentSession.Query<SaleCenter>().FirstOrDefault(sc => sc.Name == row.Name && sc.DeletionDate == null);

            if (saleCenter != null)
            {
                saleCenter.Warehouse = warehouse;
                saleCenter.SetCurrentPriceList(priceList);
                return saleCenter;
            }

            saleCenter = new SaleCenter(row.Name, priceList, new InactivityConfiguration())
            {
                Warehouse = warehouse,
                ValidForAllPosGroups = validForAllPosGroups
            };

            Persistence.UnitOfWork.CurrentSession.Save(saleCenter);

            return saleCenter;
        }

        /// <summary>
        /// Null and "" are skipped. A whitespace-only string is still passed to the setter.
        /// </summary>
        private static void SetIfNotEmpty(string value, Action<string> setValue)
        {
            if (!string.IsNullOrEmpty(value))
            {
                setValue(value);
            }
        }
    }
}
