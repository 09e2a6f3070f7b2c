using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using JalvaTor.Framework.manager;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;
using JalvaTor.Framework.util.attribute;

namespace JalvaTor.Framework.action
{
    /// <summary>
    /// The controller of a list screen: the filters made from the model's CriterionElement
    /// attributes, the sort fields, the current page and the model being edited.
    /// </summary>
    public abstract class AbstractModelListAction<T> where T : AbstractModel
    {
        protected T model;
        private readonly Dictionary<string, Expression> expressions = new Dictionary<string, Expression>();
        private readonly List<SortField> sortFields = new List<SortField>();
        private Scroller<T> scroller;
        private IList<T> list;

        protected AbstractModelListAction()
        {
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                foreach (CriterionElementAttribute a in property.GetCustomAttributes(typeof(CriterionElementAttribute), true))
                {
                    string name = a.expressionName ?? property.Name;
                    expressions[name] = new Expression(a.value, name, false, false, a.fieldName ?? property.Name, null);
                }
            }
        }

        public abstract T getNewModel();

        protected abstract IModelManager<T> getModelManager();

        /// <summary>
        /// Rows per page; 0 reads all rows.
        /// </summary>
        public int RowCount { get; set; }

        /// <summary>
        /// The rows of the current page, read on first use.
        /// </summary>
        public IList<T> List
        {
            get
            {
                if (list == null)
                {
                    find();
                }
                return list;
            }
        }

        protected IDictionary<string, Expression> Expressions
        {
            get { return expressions; }
        }

        public Expression getExpression(string name)
        {
            Expression e;
            expressions.TryGetValue(name, out e);
            return e;
        }

        /// <summary>
        /// Runs the query from the first page.
        /// </summary>
        public void find()
        {
            Load(0);
        }

        protected virtual Scroller<T> Query(Scroller<T> page, ICollection<SortField> sorts)
        {
            return getModelManager().getList(page, expressions.Values, sorts);
        }

        private void Load(int first)
        {
            scroller = Query(new Scroller<T>(first, RowCount), sortFields);
            list = scroller.RetList;
        }

        /// <summary>
        /// Sorts by the property, ascending first, the other way on the next call, and runs the
        /// query again.
        /// </summary>
        public void sort(string propertyName)
        {
            SortField field = getSortField(propertyName);
            if (field == null)
            {
                sortFields.Insert(0, new SortField(propertyName, true));
            }
            else
            {
                field.toggle();
            }
            Load(getFirst());
        }

        public SortField getSortField(string propertyName)
        {
            return sortFields.FirstOrDefault(s => s.Name == propertyName);
        }

        public Scroller<T> getScroller()
        {
            return scroller;
        }

        /// <summary>The current page, 1-based.</summary>
        public int getPage()
        {
            return scroller == null || scroller.RowCount <= 0 ? 1 : scroller.First / scroller.RowCount + 1;
        }

        public int getPageAmount()
        {
            if (scroller == null || scroller.RowCount <= 0)
            {
                return 1;
            }
            return (int)Math.Max(1, (scroller.AllRowCount + scroller.RowCount - 1) / scroller.RowCount);
        }

        public void setPage(int page)
        {
            Load(Math.Max(0, (page - 1) * RowCount));
        }

        public void first()
        {
            setPage(1);
        }

        public void prev()
        {
            setPage(getPage() - 1);
        }

        public void next()
        {
            setPage(getPage() + 1);
        }

        public void last()
        {
            setPage(getPageAmount());
        }

        /// <summary>0-based offset of the first row shown.</summary>
        public int getFirst()
        {
            return scroller == null ? 0 : scroller.First;
        }

        /// <summary>Offset after the last row shown.</summary>
        public int getLast()
        {
            return getFirst() + (list == null ? 0 : list.Count);
        }

        public long getAllRowCount()
        {
            return scroller == null ? 0 : scroller.AllRowCount;
        }

        public T getModel()
        {
            return model;
        }

        public void setModel(T model)
        {
            this.model = model;
        }

        /// <summary>
        /// Loads the model with that id; getModel gives null when there is none.
        /// </summary>
        public void setModelById(object id)
        {
            model = id == null ? null : getModelManager().getModelById(id);
        }

        public void createModel()
        {
            getModelManager().createModel(model);
        }

        public void updateModel()
        {
            getModelManager().updateModel(model);
        }

        public void eraseModel()
        {
            getModelManager().eraseModel(model);
        }
    }
}
