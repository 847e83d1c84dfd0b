/*
 * Groups families under a named major group and keeps both sides of that link in step. Adding a
 * family sets its MajorGroup to this group, and removing one resets it to the shared Null group.
 * SetFamilies reconciles the set against a new list through those two calls. A do-nothing subclass
 * serves as the Null group, so a detached family always has a group it can call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Catalogue;

public class MajorGroup : LogicalDeletionEntity<MajorGroup>
{
    public static readonly MajorGroup Null = new NullMajorGroup();

    public MajorGroup() : this("")
    {
    }

    public MajorGroup(string name)
    {
        Check.Require(name != null, "El nombre no puede ser nulo");

        Families = new HashSet<Family>();
        Name = name;
    }

    protected internal virtual ISet<Family> Families { get; set; }

    public virtual string Name { get; set; }

    public virtual IEnumerable<Family> GetFamilies()
    {
        return Families.AsEnumerable();
    }

    public virtual void AddFamily(Family family)
    {
        Families.Add(family);
        family.MajorGroup = this;
    }

    /// <summary>
    /// Only detaches a family that points back at this group, so removing a family owned by another
    /// group leaves both groups untouched.
    /// </summary>
    public virtual void RemoveFamily(Family family)
    {
        if (!family.MajorGroup.Equals(this)) return;

        Families.Remove(family);
        family.MajorGroup = Null;
    }

    public virtual void SetFamilies(IEnumerable<Family> families)
    {
        // Both differences are copied with ToList before the loop, because RemoveFamily and
        // AddFamily change Families while it is being compared.
        Families.Except(families).ToList().ForEach(RemoveFamily);
        families.Except(Families).ToList().ForEach(AddFamily);
    }

    public override string ToString()
    {
        return $"Grupo Mayor/{Id}: {Name}";
    }

    #region nullable

    private class NullMajorGroup : MajorGroup
    {
        public NullMajorGroup() : base("")
        {
        }

        public override string Name
        {
            get => "";
            set { }
        }

        public override void AddFamily(Family family)
        {
        }

        public override void RemoveFamily(Family family)
        {
        }

        public override IEnumerable<Family> GetFamilies()
        {
            return Enumerable.Empty<Family>();
        }

        public override void SetFamilies(IEnumerable<Family> families)
        {
        }
    }

    #endregion
}
