/*
 * Declares the enums used by JetBrains code annotations; the two flag enums combine their bits
 * into Default.
 */
using System;

namespace JetBrains.Annotations
{
    // ReSharper disable UnusedMember.Global
    // ReSharper disable InconsistentNaming

    public enum AssertionConditionType
    {
        IS_TRUE = 0,
        IS_FALSE = 1,
        IS_NULL = 2,
        IS_NOT_NULL = 3
    }

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default = 1 | 2 | 4 = 7.
        /// </summary>
        Default = Access | Assign | Instantiated,
        Access = 1,
        Assign = 2,
        Instantiated = 4
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// WithMembers = 1 | 2 = 3, the bits of Itself plus Members.
        /// </summary>
        WithMembers = Itself | Members
    }
}
