/*
 * Chooses the serialization format; Xml is 0, the default.
 */
namespace CALVILIO.POS.Common
{
    public enum SerializationFormat
    {
        Xml,
        Json
    }
}
