using System;
using System.Collections.Generic;

namespace SynoTec.Repository
{
    /// <summary>
    /// Subclasses supply row mapping and CRUD. The subclass constructor must assign db before Find,
    /// FindAll or Dispose run.
    /// </summary>
    internal abstract class BaseRepository<T> : IDisposable
    {
        public const int NewEntity = 0;

        /// <summary>
        /// Provides high-level operations with db
        /// </summary>
        protected PeldevexDbCore db;

        protected abstract T SetDataCore(PeldevexDbCoreReader reader);

        /// <summary>
        /// Finds item with specified unique key
        /// </summary>
        public abstract T FindByPk(int pk);

        public abstract void DeleteByPk(int pk);

        public abstract void Delete(T entity);

        /// <summary>
        /// Adds a new entity in the database. 
        /// As a result you'll get entity with new id.
        /// </summary>
        public abstract void Add(T entity);

        /// <summary>
        /// Updates only changed values
        /// </summary>
        public abstract void Update(T target, T orig);

        #region базовые методы реализованы, просьба не трогать. 

        public void Dispose()
        {
            db.Dispose();
        }

        /// <summary>
        /// Opens and closes the connection around each call. Only the first row is mapped, and
        /// default(T) is returned when there are no rows.
        /// </summary>
        public virtual T Find(string sql)
        {
            try
            {
                db.Open();
                using (PeldevexDbCoreReader reader = db.GetSqlReader(sql))
                {
                    if (reader.Read())
                    {
                        return this.SetDataCore(reader);
                    }
                    return default(T);
                }
            }
            finally { db.Close(); }
        }

        /// <summary>
        /// Maps every row in reader order. An empty result gives an empty array, not null.
        /// </summary>
        public virtual T[] FindAll(string sql)
        {
            List<T> propertyIdList = new List<T>();
            db.Open();
            using (PeldevexDbCoreReader reader = db.GetSqlReader(sql))
            {
                while (reader.Read())
                {
                    propertyIdList.Add(this.SetDataCore(reader));
                }
            }
            db.Close();
            return propertyIdList.ToArray();
        }

        #endregion
    }
}
