/*
 * Builds a Script from a concrete DBReader and DBWriter pair.
 */
using CALVILIO.POS.Infrastructure.DB.FbConverter.Impl;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
    public interface IScriptFactory
    {
        Script Create(DBReader reader, DBWriter writer);
    }
}
