/*
 * Turns the bytes of an Excel workbook into DataToImport. Every concrete ITableLoader in the
 * loaders' assembly is resolved from the container. Each table is then given to the one loader
 * whose CanLoad accepts its name, and the result is stored under the table name. Tables that no
 * loader accepts are skipped, and more than one claimant throws. Loaders are released back to the
 * container in finally, also when loading fails.
 */
using Castle.MicroKernel;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.ExcelIntegration;
using CALVILIO.POS.DistributorDataImporter.Model;
using System;
using System.Data;
using System.Linq;
using CALVILIO.POS.DistributorDataImporter.LoadTable;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class ImportDataLoader : IImportDataLoader
{
    private readonly IExcelGateway excel;
    private readonly IKernel kernel;

    public ImportDataLoader(IExcelGateway excel, IKernel kernel)
    {
        this.excel = excel;
        this.kernel = kernel;
    }

    public DataToImport Load(byte[] bytes)
    {
        var result = new DataToImport();
        var loaders = CreateLoaders();

        try
        {
            string[] tableNames = excel.GetTableNames(bytes);
            foreach (var tableName in tableNames)
            {
                var suitableLoaders = loaders.Where(x => x.CanLoad(tableName)).ToArray();
                // The error lists the type names of all loaders that claimed the table.
                if (suitableLoaders.Length > 1) throw new InvalidOperationException("Existen varios loaders que pueden cargar la tabla {0}: {1} ".F(tableName, string.Join(", ", suitableLoaders.Select(x => x.GetType().Name))));
                if (suitableLoaders.Length == 0) continue;

                var loader = suitableLoaders[0];
                // A table is read from the bytes only after a single loader has claimed it.
                var table = excel.Load(bytes, tableName);
                var loaded = loader.Load(table);
                result.Add(tableName, loaded);
            }
        }
        finally
        {
            loaders.ToList().ForEach(loader => kernel.ReleaseComponent(loader));
        }

        return result;
    }

    private ITableLoader[] CreateLoaders()
    {
        var loaderType = typeof(ITableLoader);
        var types = loaderType.Assembly.GetTypes().Where(x => x.IsConcreteType() && CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo(x, loaderType));
        // Each loader type is resolved individually, so each one must be registered in the kernel.
        var instances = types.Select(type => kernel.Resolve(type)).ToArray();
        return instances.Cast<ITableLoader>().ToArray();
    }
}
