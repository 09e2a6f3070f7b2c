using System;

namespace JalvaTor.Framework.model
{
    /// <summary>
    /// Base of every persistent model.
    /// </summary>
    [Serializable]
    public abstract class AbstractModel : ICloneable
    {
        /// <summary>
        /// Short text of the model, shown in lists and logs.
        /// </summary>
        public abstract string getDescription();

        /// <summary>
        /// The description, for binding as a DisplayMember.
        /// </summary>
        public virtual string Message
        {
            get { return getDescription(); }
        }

        public virtual object Clone()
        {
            return MemberwiseClone();
        }
    }
}
