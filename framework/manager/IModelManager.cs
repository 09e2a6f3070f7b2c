using System;
using System.Collections.Generic;
using JalvaTor.Framework.model;
using JalvaTor.Framework.util;

namespace JalvaTor.Framework.manager
{
    /// <summary>
    /// Storage of one model class.
    /// </summary>
    public interface IModelManager<T> where T : AbstractModel
    {
        Type getModelClass();
        T getModelById(object id);
        void createModel(T model);
        void updateModel(T model);
        void eraseModel(T model);
        /// <summary>
        /// The rows that match the set filters, sorted; one page when the scroller has a row
        /// count, else all rows.
        /// </summary>
        Scroller<T> getList(Scroller<T> scroller, ICollection<Expression> filters, ICollection<SortField> sorts);
    }
}
