using System;
using System.Collections.Generic;

namespace Infragistics.Olap.Data.Base
{
    /// <summary>Cube class is basic implementation of <see cref="ICube"/> interface.</summary>
    public class Cube : ICube
    {
        #region Private Fields

        /// <summary>
        /// Backs both Name and UniqueName, so the two are always equal.
        /// </summary>
        private String _name;

        /// <summary>
        /// These lists are filled through the internal ...Collection properties below. The public
        /// collections are built from them once, in the constructor.
        /// </summary>
        private readonly List<IMeasure> _measures =
            new List<IMeasure>();

        private readonly List<IDimension> _dimensions =
            new List<IDimension>();

        private readonly List<IMeasureGroup> _measureGroups =
            new List<IMeasureGroup>();

        #endregion // Private Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Cube"/> class.
        /// </summary>
        /// <param name="name">The unique name of the <see cref="Cube"/>.</param>
        /// <param name="caption">The caption of the <see cref="Cube"/>.</param>
        /// <param name="description">The description of the <see cref="Cube"/>.</param>
        public Cube(String name, String caption, String description)
        {
            this.Name = name;
            this.Caption = caption;
            this.Description = description;

            // The collection objects are created once here. Their setters are private, so these
            // instances are never replaced after construction.
            this.Dimensions = new OlapElementCollection<IDimension>(_dimensions);
            this.Measures = new OlapElementCollection<IMeasure>(_measures);
            this.MeasureGroups = new OlapElementCollection<IMeasureGroup>(_measureGroups);
            // Starts empty. DataProviderBase.AddMeasureGroupDimensions adds entries, keyed by
            // measure group objects already in MeasureGroups.
            this.MeasureGroupDimensions = new Dictionary<IMeasureGroup, List<IDimension>>();
        }

        #endregion // Constructor

        #region ICube Members

        /// <summary>
        /// Gets the unique name of the <see cref="Cube"/>.
        /// </summary>
        public String Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        /// <summary>
        /// Gets the unique name of the entity.
        /// </summary>
        public String UniqueName
        {
            get
            {
                // Returns the same field as Name; a cube has no separate unique name.
                return _name;
            }
        }

        /// <summary>
        /// Gets the caption of the <see cref="Cube"/>.
        /// </summary>
        public String Caption
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the description of the <see cref="Cube"/>.
        /// </summary>
        public String Description
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the list of all available <see cref="IMeasure"/>s in the <see cref="Cube"/>.
        /// </summary>
        public OlapElementCollection<IMeasure> Measures
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the list of all available <see cref="IDimension"/>s in the <see cref="Cube"/>.
        /// </summary>
        public OlapElementCollection<IDimension> Dimensions
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the list of all available <see cref="IMeasureGroup"/>s in the <see cref="Cube"/>.
        /// </summary>
        public OlapElementCollection<IMeasureGroup> MeasureGroups
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the dictionary of all available <see cref="IMeasureGroup"/>s with their associated list of <see cref="IDimension"/>s.
        /// </summary>
        public Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions
        {
            get;
            private set;
        }

        #endregion // ICube Members

        #region Internal properties

        /// <summary>
        /// Internal, so only this assembly can change the contents. The static helpers in
        /// DataProviderBase use these to fill the cube.
        /// </summary>
        internal List<IMeasure> MeasuresCollection
        {
            get { return _measures; }
        }

        internal List<IDimension> DimensionsCollection
        {
            get { return _dimensions; }
        }

        internal List<IMeasureGroup> MeasureGroupsCollection
        {
            get { return _measureGroups; }
        }

        #endregion // Internal properties
    }
}
