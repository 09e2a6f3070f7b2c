/*
 * Maps the CONTRAGENT table to an NHibernate entity with an integer id, a title and an unsigned
 * type. Lazy loading is off for this class. getDescription builds its text from the title and the
 * id.
 */
using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Framework.model;

namespace JalvaTor.Grain.models
{
    [Class(Table = "CONTRAGENT", NameType = typeof(Contragent), Lazy = false)]
    public class Contragent : AbstractModel
    {
        private int id;
        private string title;
        private uint type;

       
        public Contragent() { }
        /// <summary>
        /// Sets only the type and leaves the title null until it is assigned.
        /// </summary>
        public Contragent(uint type){
            this.type = type;
        }

        
        /// <summary>
        /// The id comes from NHibernate's "increment" generator, not from the caller.
        /// </summary>
        [Id(0, Name = "Id", TypeType = typeof(int), Column = "ID")]
        [Generator(1, Class = "increment")]
        public virtual int Id{
            get { return id; }
            set { id = value; }
        }

        [Property(Column = "TITLE", Length = 1500)]
        [CriterionElement(Condition.Null, Condition.Blank, Condition.Like, Condition.Equal)]
        public virtual string Title{
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Condition.NONE here, while Title lists four conditions.
        /// </summary>
        [CriterionElement(Condition.NONE)]
        [Property(Column = "TYPE")]
        public virtual uint Type
        {
            get { return type; }
            set { type = value; }
        }

        public override String getDescription()
        {
            // With title "Farm" and id 7 this gives "Farm(7)". A null title concatenates as empty,
            // giving "(7)".
            return  title + "(" + id + ")";
        }
    }
}
