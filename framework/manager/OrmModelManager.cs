/*
 * Carries out the storage operations of one model class through NHibernate, using the thread's
 * session from the NHibernateSessionManager singleton. Reads run through Read, which always closes
 * the session afterwards. Single-row writes run through InTransaction, which commits, rolls back
 * on any error and closes the session. getList turns each filter Expression into a criterion with
 * CreateCriterion and drops those that give null. GetPage then counts the rows, clamps the offset,
 * adds paging and sort order and lists the rows. Subclasses supply getModelClass and may override
 * CreateCriterion.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Criterion;
using JalvaTor.Framework.exception;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.enumeration;
using Expression = JalvaTor.Framework.util.Expression;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// IModelManager through NHibernate. Each call works in the thread's session and closes it at
    /// the end; createModelInTransaction works inside the caller's transaction.
    /// </summary>
    public abstract class OrmModelManager<T> : IModelManager<T> where T : AbstractModel
    {
        protected NHibernateSessionManager SessionManager
        {
            get { return NHibernateSessionManager.Instance; }
        }

        public abstract Type getModelClass();

        /// <summary>
        /// The thread's session; AppException error_database_connection when there is none.
        /// </summary>
        protected ISession OpenSession()
        {
            ISession session = SessionManager.GetSession();
            if (session == null)
            {
                // GetSession gives null until InitSessionFactory has built a factory.
                throw new AppException("error_database_connection");
            }
            return session;
        }

        /// <summary>
        /// Runs the reading work in the thread's session and closes it afterwards.
        /// </summary>
        protected TResult Read<TResult>(Func<ISession, TResult> work)
        {
            try
            {
                // The finally block also runs when OpenSession throws, so a failed read never
                // leaves a session open on the thread.
                return work(OpenSession());
            }
            finally
            {
                SessionManager.CloseSession();
            }
        }

        public virtual T getModelById(object id)
        {
            // The id must be convertible to int. ISession.Get returns null when no row has that
            // id, so the caller gets null.
            return Read(session => (T)session.Get(getModelClass(), Convert.ToInt32(id)));
        }

        public virtual void createModel(T model)
        {
            // Each write commits in its own transaction before returning, and the session is
            // closed afterwards.
            InTransaction(session => session.Save(model));
        }

        public virtual void updateModel(T model)
        {
            InTransaction(session => session.Update(model));
        }

        public virtual void eraseModel(T model)
        {
            InTransaction(session => session.Delete(model));
        }

        /// <summary>
        /// Saves within the transaction the caller began on this session; commits nothing.
        /// </summary>
        protected object createModelInTransaction(ISession session, T model)
        {
            // Neither commits nor closes; the caller that began the transaction on this session
            // owns both.
            return session.Save(model);
        }

        /// <summary>
        /// Runs the work in its own transaction, rolled back on any error, and closes the session.
        /// </summary>
        protected void InTransaction(Action<ISession> work)
        {
            SessionManager.InTransaction(work);
        }

        public virtual Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> filters, ICollection<SortField> sorts)
        {
            return Read(session =>
            {
                ICriteria criteria = session.CreateCriteria(getModelClass());
                // A null filter collection applies no restriction.
                if (filters != null)
                {
                    foreach (Expression e in filters)
                    {
                        ICriterion criterion = CreateCriterion(e);
                        if (criterion != null)
                        {
                            criteria.Add(criterion);
                        }
                    }
                }
                // GetPage lists the rows inside Read, so they are already loaded when the session
                // closes.
                return GetPage(criteria, scroller, sorts);
            });
        }

        /// <summary>
        /// Counts the rows when the scroller asks for a page, then reads that page in order.
        /// </summary>
        protected Scroller<T> GetPage(ICriteria criteria, Scroller<T> scroller, ICollection<SortField> sorts)
        {
            Scroller<T> result = scroller ?? new Scroller<T>();
            if (result.RowCount > 0)
            {
                // Counts with a row-count copy of the filtered criteria, before paging and order
                // are added.
                result.AllRowCount = CriteriaTransformer.TransformToRowCount(criteria).UniqueResult<int>();
                if (result.First >= result.AllRowCount)
                {
                    // Moves an offset past the end to the start of the last page. With RowCount
                    // 10, AllRowCount 25 and First 30, the offset becomes 24/10*10 = 20. With no
                    // rows, -1/10 truncates to 0, so First becomes 0.
                    result.First = (int)Math.Max(0, (result.AllRowCount - 1) / result.RowCount * result.RowCount);
                }
                criteria.SetFirstResult(result.First).SetMaxResults(result.RowCount);
            }
            if (sorts != null)
            {
                foreach (SortField sort in sorts)
                {
                    // Orders are added in collection order. AbstractModelListAction inserts each
                    // new sort field at the front, so the latest one sorts first.
                    criteria.AddOrder(sort.isAsc() ? Order.Asc(sort.Name) : Order.Desc(sort.Name));
                }
            }
            result.RetList = criteria.List<T>();
            if (result.RowCount <= 0)
            {
                // An unpaged read reports every row it returned as the whole count.
                result.First = 0;
                result.AllRowCount = result.RetList.Count;
            }
            return result;
        }

        /// <summary>
        /// The criterion of one expression, or null when its value is not set or its condition is
        /// not a generic query (Custom, Required).
        /// </summary>
        protected virtual ICriterion CreateCriterion(Expression e)
        {
            ICriterion criterion;
            string field = e.Field;
            if (e.Condition == Condition.Null)
            {
                // Null is tested before IsSet, so it applies even without a value.
                criterion = Restrictions.IsNull(field);
            }
            else if (!e.IsSet)
            {
                return null;
            }
            else
            {
                // String values are trimmed before they are compared.
                object value = e.ExpValue is string ? ((string)e.ExpValue).Trim() : e.ExpValue;
                switch (e.Condition)
                {
                    case Condition.Blank:
                        // Blank ignores the value and matches both null and the empty string.
                        criterion = Restrictions.Or(Restrictions.IsNull(field), Restrictions.Eq(field, ""));
                        break;
                    case Condition.Like:
                    case Condition.FieldLike:
                        // MatchMode.Anywhere matches the value anywhere in the field, so "ab"
                        // matches "xaby".
                        criterion = e.IgnoreCase
                            ? Restrictions.InsensitiveLike(field, value.ToString(), MatchMode.Anywhere)
                            : Restrictions.Like(field, value.ToString(), MatchMode.Anywhere);
                        break;
                    case Condition.ILikeCondition:
                    case Condition.CONTAINS:
                        criterion = Restrictions.InsensitiveLike(field, value.ToString(), MatchMode.Anywhere);
                        break;
                    case Condition.GeDate:
                        // Convert.ToDateTime throws a FormatException on a string it cannot parse,
                        // and that exception leaves getList.
                        criterion = Restrictions.Ge(field, DateUtil.BeginOfDay(Convert.ToDateTime(value)));
                        break;
                    case Condition.LeDate:
                        criterion = Restrictions.Le(field, DateUtil.EndOfDay(Convert.ToDateTime(value)));
                        break;
                    case Condition.Custom:
                    case Condition.Required:
                        return null;
                    default:
                        // Every other condition becomes an equality test with the trimmed value.
                        criterion = Restrictions.Eq(field, value);
                        break;
                }
            }
            // Negative wraps whatever criterion was built in NOT, the Null case included.
            return e.Negative ? Restrictions.Not(criterion) : criterion;
        }
    }
}
