/*
 * Serializes messages to JSON and deserializes them from a string, or from a stream read with a
 * given encoding.
 */
using CALVILIO.POS.Bus.Common.Messages;
using System.Text;

namespace CALVILIO.POS.Infrastructure.System
{
    public interface IJsonSerializer
    {
        string Serialize(AbstractMessage message);

        AbstractMessage Deserialize(string message);

        AbstractMessage Deserialize(Stream stream, Encoding encoding);
    }
}
