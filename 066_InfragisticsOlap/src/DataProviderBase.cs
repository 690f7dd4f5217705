using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Infragistics.Olap.Data;
using Infragistics.Olap.Data.Base;

namespace Infragistics.Olap
{
    #region DataProviderBase Class

    /// <summary>
    /// DataProviderBase is basic implementation of <see cref="IDataProvider"/> interface.
    /// </summary>
    public abstract class DataProviderBase : IDataProvider
    {
        #region Properties

        #region Public

        /// <summary>
        /// Gets the object which contains information associated with this instance.
        /// </summary>
        /// <value>
        /// An object which contains information associated with this instance.
        /// </value>
        public abstract IConnectionSettings ConnectionSettings { get; }
        #endregion // Public

        #endregion // Properties

        #region Methods

        #region Public

        /// <summary>
        /// Loads the cube metadata.
        /// </summary>
        public abstract void LoadSchemaAsync();

        /// <summary>
        /// Loads the cubes for the specified <see cref="OlapSchema"/>.
        /// </summary>
        /// <param name="catalogName">The name of the OLAP catalog from which data is to be loaded.</param>
        public abstract void LoadCubesAsync(string catalogName);

        /// <summary>
        /// Loads the measure groups dimensions for the specified <see cref="T:Cube"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <exception cref="ArgumentNullException"><paramref name="cube"/> is a null reference</exception>
        public abstract void LoadMeasureGroupDimensionsAsync(ICube cube);

        /// <summary>
        /// Loads the dimensions for the specified <see cref="T:Cube"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <exception cref="ArgumentNullException"><paramref name="cube"/> is a null reference</exception>
        public abstract void LoadDimensionsAsync(ICube cube);

        /// <summary>
        /// Loads the measure groups for the specified <see cref="T:Cube"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <exception cref="ArgumentNullException"><paramref name="cube"/> is a null reference</exception>
        public abstract void LoadMeasureGroupsAsync(ICube cube);

        /// <summary>
        /// Loads the measures for the specified <see cref="T:Cube"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <exception cref="ArgumentNullException"><paramref name="cube"/> is a null reference</exception>
        public abstract void LoadMeasuresAsync(ICube cube);

        /// <summary>
        /// Loads members for the specified <see cref="IMember"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <param name="member">object representing <see cref="IMember"/></param>
        /// <exception cref="ArgumentNullException"><paramref name="member"/> is a null reference</exception>
        public abstract void LoadMembersAsync(ICube cube, IMember member);

        /// <summary>
        /// Loads <see cref="IFilterMember"/> for the specified <see cref="IFilterMember"/> and <see cref="ICube"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <param name="filterMember">object representing <see cref="IFilterMember"/></param>
        public abstract void LoadMembersAsync(ICube cube, IFilterMember filterMember);

        /// <summary>
        /// Loads members for the specified <see cref="ILevel"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <param name="level">object representing <see cref="ILevel"/></param>
        /// <exception cref="ArgumentNullException"><paramref name="level"/> is a null reference</exception>
        public abstract void LoadMembersAsync(ICube cube, ILevel level);

        /// <summary>
        /// Asynchronously loads the list of members for the specified <see cref="IMember"/>.
        /// </summary>
        /// <param name="cube">object representing <see cref="ICube"/></param>
        /// <param name="filterViewModel">object representing <see cref="IFilterViewModel"/>.</param>
        /// <param name="memberUniqueName">The unique name of the member.</param>
        /// <param name="treeOpValue">The TreeOP value.</param>
        /// <param name="action">Action to be executed after the asynchronous operation.</param>
        public virtual void LoadMembers(ICube cube, IFilterViewModel filterViewModel, string memberUniqueName, int treeOpValue, System.Action<IFilterViewModel, PrefilteredMemberInfo> action)
        {
        }

        #endregion // Public

        #region Protected

        /// <summary>
        /// Adds a <see cref="ICube"/> to an <see cref="OlapSchema"/>.
        /// </summary>
        /// <param name="cube">The <see cref="ICube"/> to be added.</param>
        /// <param name="schema">An <see cref="OlapSchema"/> to which to add the cube.</param>
        protected static void AddCube(OlapSchema schema, ICube cube)
        {
            // No null or duplicate check: adding the same cube twice lists it twice in
            // CubesCollection.
            schema.CubesCollection.Add(cube);
        }

        /// <summary>
        /// Clears the cubes for the specified schema.
        /// </summary>
        /// <param name="schema">An <see cref="OlapSchema"/> for which to clear the cubes.</param>
        protected static void ClearCubes(OlapSchema schema)
        {
            schema.CubesCollection.Clear();
        }

        /// <summary>
        /// Adds a dimension to the specified <see cref="ICube"/>.
        /// </summary>
        /// <param name="cube">The <see cref="ICube"/> to which the node is added.</param>
        /// <param name="dimension">The <see cref="IDimension"/> to add.</param>
        protected static void AddDimension(Cube cube, IDimension dimension)
        {
            // Appended as given, with no null or duplicate check. AddMeasureGroupDimensions can
            // only link a dimension that is already in the cube, so dimensions must be added
            // before they are linked.
            cube.DimensionsCollection.Add(dimension);
        }

        /// <summary>
        /// Adds a <see cref="IDimension"/> to the <see cref="ICube"/>.
        /// </summary>
        /// <param name="cube">The <see cref="ICube"/> to which the node is added.</param>
        /// <param name="measureGroupUniqueName">The <see cref="IMeasureGroup"/> Unique Name.</param>
        /// <param name="dimensionUniqueName">The <see cref="IDimension"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="cube"/> is a null reference</exception>
        protected static void AddMeasureGroupDimensions(Cube cube, string measureGroupUniqueName, string dimensionUniqueName)
        {
            // Links a dimension to a measure group by unique name. Only cube is checked for null;
            // the names are used as given in the comparisons below.
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }

            // String == is ordinal and case-sensitive, so "[Sales]" does not match "[sales]". The
            // first group with a matching name wins.
            IMeasureGroup measureGroup = null;
            foreach (IMeasureGroup group in cube.MeasureGroups)
            {
                if (group.UniqueName == measureGroupUniqueName)
                {
                    measureGroup = group;
                    break;
                }
            }

            // Same exact, first-match lookup for the dimension, over the dimensions already added
            // to the cube.
            IDimension dim = null;
            foreach (IDimension tmp in cube.Dimensions)
            {
                if (tmp.UniqueName == dimensionUniqueName)
                {
                    dim = tmp;
                    break;
                }
            }

            // If either name is not found, the call returns with no error and no change. A link
            // sent before its measure group or dimension is added is lost, not deferred.
            if (measureGroup != null && dim != null)
            {
                // Each measure group gets one list, created on its first link; later links append
                // to that list.
                if (cube.MeasureGroupDimensions.ContainsKey(measureGroup))
                {
                    var measureGroupDims = cube.MeasureGroupDimensions[measureGroup];
                    // Keeps each dimension once per group: linking ("[Sales]", "[Date]") twice
                    // still leaves one [Date] entry in the Sales list. Contains uses the list's
                    // default equality.
                    if (!measureGroupDims.Contains(dim))
                    {
                        measureGroupDims.Add(dim);
                    }
                }
                else
                {
                    // The key is the measure group object found above. Readers of
                    // MeasureGroupDimensions must look up with that object, or with one the
                    // dictionary treats as equal.
                    cube.MeasureGroupDimensions.Add(measureGroup, new List<IDimension>() { dim });
                }
            }
        }

        /// <summary>
        /// Adds a <see cref="IMeasureGroup"/> to an <see cref="ICube"/>.
        /// </summary>
        /// <param name="cube">The <see cref="ICube"/> to which the node is added.</param>
        /// <param name="measureGroup">The <see cref="IMeasureGroup"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="cube"/> is a null reference</exception>
        /// <exception cref="ArgumentNullException"><paramref name="measureGroup"/> is a null reference</exception>
        protected static void AddMeasureGroup(Cube cube, IMeasureGroup measureGroup)
        {
            // Both arguments are checked before the list is touched, so a failed call adds
            // nothing.
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }
            if (measureGroup == null)
            {
                throw new ArgumentNullException("measureGroup");
            }
            // No duplicate check: a group added twice is listed twice, and the name lookup in
            // AddMeasureGroupDimensions always takes the first.
            cube.MeasureGroupsCollection.Add(measureGroup);
        }

        /// <summary>
        /// Adds a <see cref="IHierarchy"/> to a <see cref="IDimension"/>.
        /// </summary>
        /// <param name="dimension">The <see cref="IDimension"/> to which the node is added.</param>
        /// <param name="hierarchy">The <see cref="IHierarchy"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="dimension"/> is a null reference</exception>
        /// <exception cref="ArgumentNullException"><paramref name="hierarchy"/> is a null reference</exception>
        protected static void AddHierarchy(Dimension dimension, IHierarchy hierarchy)
        {
            if (dimension == null)
            {
                throw new ArgumentNullException("dimension");
            }
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            // The hierarchy must already name this dimension as its parent. Casting both to object
            // forces a reference comparison, so an equal but different Dimension instance also
            // fails. The mismatch throws a plain Exception with no message.
            if ((object)dimension != (object)hierarchy.ParentDimension)
            {
                throw new Exception();
            }
            // Reached only after every check passes, so a rejected hierarchy leaves the dimension
            // unchanged.
            dimension.HierarchiesCollection.Add(hierarchy);
        }

        /// <summary>
        /// Adds a <see cref="ILevel"/> to a <see cref="IHierarchy"/>.
        /// </summary>
        /// <param name="hierarchy">The <see cref="IHierarchy"/> to which the node is added.</param>
        /// <param name="level">The <see cref="ILevel"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="hierarchy"/> is a null reference</exception>
        /// <exception cref="ArgumentNullException"><paramref name="level"/> is a null reference</exception>
        protected static void AddLevel(Hierarchy hierarchy, ILevel level)
        {
            if (hierarchy == null)
            {
                throw new ArgumentNullException("hierarchy");
            }
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            // The level is appended as given. Unlike AddHierarchy, its own parent is not compared
            // with hierarchy.
            hierarchy.LevelsCollection.Add(level);
        }

        /// <summary>
        /// Adds a member to a <see cref="ILevel"/>.
        /// </summary>
        /// <param name="level">The <see cref="ILevel"/> to which the node is added.</param>
        /// <param name="member">The <see cref="IMember"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="level"/> is a null reference</exception>
        /// <exception cref="ArgumentNullException"><paramref name="member"/> is a null reference</exception>
        protected static void AddMember(Level level, IMember member)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            // Members directly under a level go into the level's list; child members of a member
            // use the Member overload below.
            level.MembersCollection.Add(member);
        }

        /// <summary>
        /// Adds a member to a parent <see cref="IMember"/>.
        /// </summary>
        /// <param name="parentMember">The <see cref="IMember"/> to which the node is added.</param>
        /// <param name="member">The <see cref="IMember"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentMember"/> is a null reference</exception>
        /// <exception cref="ArgumentNullException"><paramref name="member"/> is a null reference</exception>
        protected static void AddMember(Member parentMember, IMember member)
        {
            if (parentMember == null)
            {
                throw new ArgumentNullException("parentMember");
            }
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            // Appended to the parent's children with no duplicate check.
            parentMember.MembersCollection.Add(member);
        }

        /// <summary>
        /// Removes a member from a parent <see cref="IMember"/>.
        /// </summary>
        /// <param name="parentMember">The <see cref="IMember"/> from which the node is removed.</param>
        /// <param name="member">The <see cref="IMember"/> to remove.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentMember"/> is a null reference</exception>
        /// <exception cref="ArgumentNullException"><paramref name="member"/> is a null reference</exception>
        protected static void RemoveMember(Member parentMember, IMember member)
        {
            if (parentMember == null)
            {
                throw new ArgumentNullException("parentMember");
            }
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            parentMember.MembersCollection.Remove(member);
        }

        /// <summary>
        /// Adds a measure to a <see cref="ICube"/>.
        /// </summary>
        /// <param name="cube">The <see cref="ICube"/> to which the node is added.</param>
        /// <param name="measure">The <see cref="IMeasure"/> to add.</param>
        /// <exception cref="ArgumentNullException"><paramref name="cube"/> is a null reference</exception>
        /// <exception cref="ArgumentNullException"><paramref name="measure"/> is a null reference</exception>
        protected static void AddMeasure(Cube cube, IMeasure measure)
        {
            if (cube == null)
            {
                throw new ArgumentNullException("cube");
            }
            if (measure == null)
            {
                throw new ArgumentNullException("measure");
            }
            cube.MeasuresCollection.Add(measure);
        }

        /// <summary>
        /// Removes all children of a level.
        /// </summary>
        /// <param name="level">The <see cref="ILevel"/> for which to clear the children.</param>
        /// <exception cref="ArgumentNullException"><paramref name="level"/> is a null reference</exception>
        protected static void ClearMemberChildren(Level level)
        {
            if (level == null)
            {
                throw new ArgumentNullException("level");
            }
            level.MembersCollection.Clear();
        }

        /// <summary>
        /// Removes all children of a member.
        /// </summary>
        /// <param name="parentMember">The <see cref="IMember"/> for which to clear the children.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentMember"/> is a null reference</exception>
        protected static void ClearMemberChildren(Member parentMember)
        {
            if (parentMember == null)
            {
                throw new ArgumentNullException("parentMember");
            }
            parentMember.MembersCollection.Clear();
        }

        /// <summary>
        /// Sets whether the member is drilled down.
        /// </summary>
        /// <param name="member">The <see cref="IMember"/> for which to set the drilled status.</param>
        /// <param name="drilled">True to set the drilled down state, false otherwise.</param>
        /// <exception cref="ArgumentNullException"><paramref name="member"/> is a null reference</exception>
        protected internal static void SetMemberDrilledDown(Member member, Boolean drilled)
        {
            // protected internal: besides derived providers, any code in this assembly can set
            // this flag. The same holds for the two setters below.
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            member.DrilledDown = drilled;
        }

        /// <summary>
        /// Sets whether the member's parent is same as previous.
        /// </summary>
        /// <param name="member">The <see cref="IMember"/> for which to set the parent same as previous.</param>
        /// <param name="parentSameAsPrevious">True to set the parent same as previous, false otherwise.</param>
        /// <exception cref="ArgumentNullException"><paramref name="member"/> is a null reference</exception>
        protected internal static void SetMemberParentSameAsPrevious(Member member, bool parentSameAsPrevious)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            member.ParentSameAsPrevious = parentSameAsPrevious;
        }

        /// <summary>
        /// Sets whether the member is total.
        /// </summary>
        /// <param name="member">The <see cref="IMember"/> for which to set the total status.</param>
        /// <param name="isTotal">True to set the is total, false otherwise.</param>
        /// <exception cref="ArgumentNullException"><paramref name="member"/> is a null reference</exception>
        protected internal static void SetMemberIsTotal(Member member, Boolean isTotal)
        {
            if (member == null)
            {
                throw new ArgumentNullException("member");
            }
            member.IsTotal = isTotal;
        }

        /// <summary>
        /// Invokes async completed of the Schema
        /// </summary>
        /// <param name="args"></param>
        protected void OnLoadSchemaCompleted(LoadSchemaCompletedEventArgs args)
        {
            // The delegate is copied to a local first. A handler removed on another thread between
            // the null check and the call then cannot make this throw NullReferenceException.
            EventHandler<LoadSchemaCompletedEventArgs> completed = this.LoadSchemaCompleted;
            if (completed != null)
            {
                // Handlers run synchronously on the thread that calls this method, before it
                // returns. An exception from a handler propagates to that caller.
                completed(this, args);
            }
        }

        /// <summary>
        /// Invokes async completed of the cubes
        /// </summary>
        /// <param name="args"></param>
        protected void OnLoadCubesCompleted(LoadCubesCompletedEventArgs args)
        {
            // Same local-copy pattern as above; every On...Completed method here follows it.
            EventHandler<LoadCubesCompletedEventArgs> completed = this.LoadCubesCompleted;
            if (completed != null)
            {
                completed(this, args);
            }
        }

        /// <summary>
        /// Invokes async completed of the measure group dimension
        /// </summary>
        /// <param name="args"></param>
        protected void OnLoadMeasureGroupDimensionsCompleted(AsyncCompletedEventArgs args)
        {
            // This and the remaining load events use plain AsyncCompletedEventArgs. Only schema
            // and cube loads have their own argument types.
            EventHandler<AsyncCompletedEventArgs> completed = this.LoadMeasureGroupDimensionsCompleted;
            if (completed != null)
            {
                completed(this, args);
            }
        }

        /// <summary>
        /// Invokes async completed of the measure group
        /// </summary>
        /// <param name="args"></param>
        protected void OnLoadMeasureGroupsCompleted(AsyncCompletedEventArgs args)
        {
            EventHandler<AsyncCompletedEventArgs> completed = this.LoadMeasureGroupsCompleted;
            if (completed != null)
            {
                completed(this, args);
            }
        }

        /// <summary>
        /// Invokes async completed of the measure
        /// </summary>
        /// <param name="args"></param>
        protected void OnLoadMeasuresCompleted(AsyncCompletedEventArgs args)
        {
            EventHandler<AsyncCompletedEventArgs> completed = this.LoadMeasuresCompleted;
            if (completed != null)
            {
                completed(this, args);
            }
        }

        /// <summary>
        /// Invokes async completed of the dimensions
        /// </summary>
        /// <param name="args"></param>
        protected void OnLoadDimensionsCompleted(AsyncCompletedEventArgs args)
        {
            EventHandler<AsyncCompletedEventArgs> completed = this.LoadDimensionsCompleted;
            if (completed != null)
            {
                completed(this, args);
            }
        }

        /// <summary>
        /// Invokes async completed of the members
        /// </summary>
        /// <param name="args"></param>
        protected void OnLoadMembersCompleted(AsyncCompletedEventArgs args)
        {
            // There is one members event for all three LoadMembersAsync overloads. Its argument
            // type alone does not say which overload finished.
            EventHandler<AsyncCompletedEventArgs> completed = this.LoadMembersCompleted;
            if (completed != null)
            {
                completed(this, args);
            }
        }

        #endregion // Protected

        #endregion // Methods

        #region Events

        /// <summary>
        /// Occurs when the <see cref="IDataProvider"/> load schema completed.
        /// </summary>
        public event EventHandler<LoadSchemaCompletedEventArgs> LoadSchemaCompleted;

        /// <summary>
        /// Occurs when the <see cref="IDataProvider"/> load cubes completed.
        /// </summary>
        public event EventHandler<LoadCubesCompletedEventArgs> LoadCubesCompleted;

        /// <summary>
        /// Occurs when the <see cref="IDataProvider"/> load measure group dimensions completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupDimensionsCompleted;

        /// <summary>
        /// Occurs when the <see cref="IDataProvider"/> load measure groups completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasureGroupsCompleted;

        /// <summary>
        /// Occurs when the <see cref="IDataProvider"/> load measures completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMeasuresCompleted;

        /// <summary>
        /// Occurs when the <see cref="IDataProvider"/> load dimensions completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadDimensionsCompleted;

        /// <summary>
        /// Occurs when the <see cref="IDataProvider"/> load members completed.
        /// </summary>
        public event EventHandler<AsyncCompletedEventArgs> LoadMembersCompleted;

        #endregion // Events
    }

    #endregion // DataProviderBase Class
}
