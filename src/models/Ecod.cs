/*
 * Maps the COD_E_PACKAGETYPE table to an NHibernate entity with an integer id, a numeric code and
 * a title, loaded without lazy proxies. The ManagerClass attribute ties it to CodEManager.
 * getDescription is built from the code and id, not the title.
 */
using System;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.util;
using NHibernate;
using JalvaTor.Grain.manager;

namespace JalvaTor.Grain.models
{
    [ManagerClass(typeof(CodEManager))]
    [Class(Table = "COD_E_PACKAGETYPE", NameType = typeof(Ecod), Lazy = false)]
    public class Ecod : AbstractModel
    {
        private int id;
        private int code;
        private string title;

        public Ecod()
        {

        }

        /// <summary>
        /// Chains to the parameterless constructor, then sets code to 0, which is also the int
        /// default.
        /// </summary>
        public Ecod(string title)
            : this()
        {
            this.code = 0;
            this.title = title;
        }

        /// <summary>
        /// The "increment" generator assigns the id when the entity is saved.
        /// </summary>
        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "increment")]
        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        [Property(Column = "CODE")]
        public virtual int Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Limited to 500 characters in the column mapping.
        /// </summary>
        [Property(Column = "TITLE", Length = 500)]
        [CriterionElement(Condition.Null, Condition.Blank, Condition.Like, Condition.Equal)]
        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        public override string getDescription()
        {
            // With code 12 and id 3 this returns "12(3)". The title is not part of the text.
            return code + "(" + id + ")";
        }
    }
}
