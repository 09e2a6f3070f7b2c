/*
 * Maps one row of the COD_F_ORIGINCRITERIA table, holding a numeric type, a code and a
 * description, and names CodFManager as its manager. Mapping is not lazy, so loads return full
 * objects rather than proxies.
 */
using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.manager;

namespace JalvaTor.Grain.models
{
    [ManagerClassAttribute(manager=typeof(CodFManager))]
    [Class(Table="COD_F_ORIGINCRITERIA", NameType=typeof(Fcod), Lazy=false)]
    public class Fcod : AbstractModel
	{
        #region Memeber Variables

        private int id;
        private uint type;
        private string description;
        private string code;

        #endregion

        #region Properties

        /// <summary>
        /// NHibernate's increment generator takes the highest existing ID and counts up from it.
        /// </summary>
        [Id(Name = "Id", Column = "ID", TypeType=typeof(int))]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Type is tagged for equality matching and Description for Like matching; Code carries no
        /// such tag.
        /// </summary>
        [Property(Column = "TYPE")]
        [CriterionElement(value = Condition.EQ)]
        public virtual uint Type
        {
            get { return type; }
            set { type = value; }
        }

        [Property(Column = "DESCRIPTION", Length=500)]
        [CriterionElement(value = Condition.Like)]
        public virtual string Description
        {
            get { return description; }
            set { description = value; }
        }

        [Property(Column = "CODE", Length = 40)]
        public virtual string Code
        {
            get { return code; }
            set { code = value; }
        }

        #endregion

        #region Method Override

        /// <summary>
        /// The code followed by the id in brackets: code "A1" with id 7 gives "A1(7)".
        /// </summary>
        public override string getDescription()
        {
            return this.code + "(" + this.id + ")";
        }

        #endregion
    }
}
