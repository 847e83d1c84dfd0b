/*
 * One downgrade step that modifies a DataSet in place.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public interface IDowngrade
    {
        void ApplyTo(DataSet data);
    }
}
