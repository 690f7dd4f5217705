/*
 * Contract for the source of OLAP metadata and members. Each Load...Async method starts a request
 * whose result is reported by the matching ...Completed event. FilterViewModelBase relies on
 * LoadMembersCompleted carrying the requested ILevel or IFilterMember in UserState to tell which
 * of its requests finished. LoadMembers reports through the callback it is given instead, passing
 * a filter view model and a PrefilteredMemberInfo.
 */
using System;
using System.ComponentModel;
using Infragistics.Olap.Data.Base;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    /// <summary>
    /// DataProvider
    /// </summary>
    public interface IDataProvider
    {
        #region Methods

        #region LoadSchemaAsync

        void LoadSchemaAsync();
        #endregion
        #region LoadCubesAsync

        void LoadCubesAsync(string catalogName);
        #endregion

        #region LoadDimensionsAsync

        void LoadDimensionsAsync(ICube cube);

        #endregion

        #region LoadMeasureGroupDimensionsAsync

        void LoadMeasureGroupDimensionsAsync(ICube cube);
        #endregion

        #region LoadMeasureGroupsAsync

        void LoadMeasureGroupsAsync(ICube cube);

        #endregion

        #region LoadMeasuresAsync

        void LoadMeasuresAsync(ICube cube);
        #endregion

        #region LoadMembersAsync

        /// <summary>
        /// The three overloads load the child members of a member, of a filter member, or of a
        /// level.
        /// </summary>
        void LoadMembersAsync(ICube cube, IMember member);
        void LoadMembersAsync(ICube cube, IFilterMember filterMember);
        void LoadMembersAsync(ICube cube, ILevel level);

        #endregion

        #region LoadMembers

        void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue, Action<IFilterViewModel, PrefilteredMemberInfo> action);

        #endregion

        #endregion

        #region Properties

        IConnectionSettings ConnectionSettings { get; }

        #endregion

        #region Events
        
        event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;        
        event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;
        event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupDimensionsCompleted;
        event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted;
        event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;
        event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;
        event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;
        
        #endregion
    }
}
