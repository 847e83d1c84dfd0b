/*
 * One upgrade step that modifies a DataSet in place according to the message type.
 */
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public interface IUpgrade
    {
        void ApplyTo(string messageType, DataSet data);
    }
}
