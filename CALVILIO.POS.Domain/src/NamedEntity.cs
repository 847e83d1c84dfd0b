/*
 * Immutable pairing of an integer id and a name that fulfils IWithIdentity; the parameterless form
 * gives id 0 and an empty name, and neither can change later.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Domain
{
    public class NamedEntity : IWithIdentity
    {
        private readonly int id;
        private readonly string name;

        public NamedEntity() : this(0, "") { }
        public NamedEntity(int id, string name)
        {
            this.id = id;
            this.name = name;
        }


        public int Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }
    }
}
