using System;

namespace JalvaTor.Framework.util.attribute
{
    /// <summary>
    /// Names the manager class of a model, e.g. the one that replaces a reference book during sync.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ManagerClassAttribute : Attribute
    {
        public Type manager;

        public ManagerClassAttribute() { }

        public ManagerClassAttribute(Type manager)
        {
            this.manager = manager;
        }
    }
}
