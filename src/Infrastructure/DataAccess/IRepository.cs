/*
 * Generic data access contract for any entity with a parameterless constructor: read all, filtered
 * or ordered rows, and insert, upsert or delete one entity.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace RenreLia.Infrastructure.DataAccess
{
    public interface IRepository<T> where T : new()
    {
        Task<List<T>> GetAll();
        Task<List<T>> Get(Expression<Func<T, bool>> predicate);
        Task<List<T>> WhereAsync(Expression<Func<T, bool>> predicate);
        Task<List<T>> GetAllOrdered<TKey>(Expression<Func<T, TKey>> orderBy);
        Task<int> Save(T entity);
        Task<int> SaveOrUpdate(T entity);
        Task<int> Delete(T entity);
    }
}
