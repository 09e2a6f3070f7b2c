/*
 * Maps table COD_A_COUNTRYINFO through NHibernate attributes and names CodAManager as the manager
 * for this model. The Id is filled by the increment generator, Title and Code are searched with a
 * case-insensitive like condition, and getDescription joins code and id for display.
 */
using System;
using NHibernate.Mapping.Attributes;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util.attribute;
using JalvaTor.Framework.util.enumeration;
using JalvaTor.Grain.manager;

namespace JalvaTor.Grain.models
{
	/// <summary>
	/// Код А справочника стран.
	/// </summary>
	[Class(Table = "COD_A_COUNTRYINFO", NameType = typeof(Acod), Lazy = false)]
	[ManagerClass(manager = typeof(CodAManager))]
	public class Acod : AbstractModel
	{

		private int id;
		private string title;
		private string code;

		/// <summary>
		/// Ид
		/// </summary>
		[Id(0, TypeType = typeof(int), Column = "ID", Name = "Id")]
		[Generator(1, Class = "increment")]
		public virtual int Id
		{
			get { return this.id; }
			set { this.id = value; }
		}

		/// <summary>
		/// Название
		/// </summary>
		[Property(0, Column = "TITLE", Length = 150)]
		[CriterionElement(value = Condition.ILikeCondition)]
		public virtual string Title
		{
			get { return this.title; }
			set { this.title = value; }
		}

		/// <summary>
		/// Сокращенное название при разбивки по строкам
		/// </summary>
		[Property(0, Column = "CODE", Length = 2)]
		[CriterionElement(value = Condition.ILikeCondition)]
		public virtual string Code
		{
			get { return this.code; }
			set { this.code = value; }
		}

		/// <summary>
		/// (non-Javadoc)
		/// @see JalvaTor.Framework.model.AbstractModel#getDescription()
		/// </summary>
		public override string getDescription()
		{
			// Code "AB" with id 7 gives "AB(7)". A null code is concatenated as empty text, so it
			// gives "(7)".
			return this.code + "(" + this.id + ")";
		}

	}
}
