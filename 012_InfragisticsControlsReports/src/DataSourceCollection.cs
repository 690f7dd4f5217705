#region Using Directives
using System.Collections.Generic;
using System.Windows;
#endregion

namespace Infragistics.Controls.Reports
{
    #region DataSourceCollection

    /// <summary>
    /// Defines a data source collection to be used on the client.
    /// </summary>
    public sealed class DataSourceCollection : FreezableCollection<DataSource>
    {
        #region Constructos

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceCollection"/> list.
        /// </summary>
        public DataSourceCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceCollection"/> class that contains elements copied from the specified collection.
        /// </summary>
        /// <param name="initialDataSources">The IEnumerable DataSource collection whose elements are copied to the collection.</param>
        public DataSourceCollection(IEnumerable<DataSource> initialDataSources)
            : base(initialDataSources)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceCollection"/> class that is empty and has the specified initial capacity.
        /// </summary>
        /// <param name="capacity">The initial capacity.</param>
        public DataSourceCollection(int capacity)
            : base(capacity)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new Data Source Collection instance.
        /// </summary>
        /// <returns>The new Data Source Collection instance.</returns>
        protected override Freezable CreateInstanceCore()
        {
            // Freezable cloning uses this. Returning the base collection type would lose the
            // DataSourceCollection type on copies.
            return new DataSourceCollection();
        }

        #endregion
    }

    #endregion
}
