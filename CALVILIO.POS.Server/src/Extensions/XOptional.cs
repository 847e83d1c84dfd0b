/*
 * Specializes XOptionalNullable so that a present value can never be null. It passes true as the
 * third base argument and rejects a present null in its constructor.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Extensions
{
    public class XOptional<T> : XOptionalNullable<T>
    {
        public XOptional(string nodeOrAttribute, bool isPresent, T value)
            : base(nodeOrAttribute, isPresent, true, value)
        {
            Check.Require(!isPresent || value != null, "Si el valor {0} está presente, no puede ser null".F(nodeOrAttribute));
        }
    }
}
