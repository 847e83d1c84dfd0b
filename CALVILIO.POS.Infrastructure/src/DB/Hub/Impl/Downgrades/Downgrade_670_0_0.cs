/*
 * Leaves the DataSet untouched and only passes a constant false condition to Check.Assert.
 */
using System.Data;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_670_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            // The message says these versions are unsupported and higher layers should have
            // rejected the version before reaching here.
            Check.Assert(false,
                "No se debería llegar a llamar al Downgrade 670 porque esas versiones ya no están soportadas. Debería haberse controlado en capas superiores (ValidateWorkplaceTokenHandler o DownloadWorkplaceDataHandler) que la versión no es compatible y no permitir llegar tan lejos.");
        }
    }
}
