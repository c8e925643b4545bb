/*
 * Implements the repository over the one SQLite async connection from ConnectionManager. Each
 * method builds a table query or a one-row write and hands back the library's task without
 * awaiting it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;

namespace RenreLia.Infrastructure.DataAccess
{
    public class Repository<T> : IRepository<T> where T : new()
    {
        /// <summary>
        /// Every repository instance shares the same connection, which is created on first access.
        /// </summary>
        private readonly SQLiteAsyncConnection _connection = ConnectionManager.Connection;

        public Task<List<T>> GetAll() => _connection.Table<T>().ToListAsync();

        public Task<List<T>> Get(Expression<Func<T, bool>> predicate) => _connection.Table<T>().Where(predicate).ToListAsync();

        /// <summary>
        /// Runs the same query as Get, so the two names are interchangeable.
        /// </summary>
        public Task<List<T>> WhereAsync(Expression<Func<T, bool>> predicate) => Get(predicate);

        public Task<List<T>> GetAllOrdered<TKey>(Expression<Func<T, TKey>> orderBy) => _connection.Table<T>().OrderBy(orderBy).ToListAsync();

        public Task<int> Save(T entity) => _connection.InsertAsync(entity);

        /// <summary>
        /// Insert or replace is keyed on the table's primary key, so saving an entity whose key
        /// already exists overwrites that row instead of failing as a plain insert can.
        /// </summary>
        public Task<int> SaveOrUpdate(T entity) => _connection.InsertOrReplaceAsync(entity);

        public Task<int> Delete(T entity) => _connection.DeleteAsync(entity);
    }
}
