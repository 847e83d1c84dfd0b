/*
 * Tags an operation class with its operation type string; subclasses do not inherit the tag.
 */
using System;

namespace CALVILIO.POS.Server.SmartMenu
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class OperationTypeAttribute : Attribute
    {
        public OperationTypeAttribute(string type)
        {
            Type = type;
        }

        public string Type { get; set; }
    }
}
