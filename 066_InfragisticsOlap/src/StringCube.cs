/*
 * A cube that knows only its name, as produced by StringToCubeConverter from a string. Name and
 * UniqueName both return that string, and every other member throws NotSupportedException. This
 * object can identify a cube but cannot be asked for its measures, dimensions, groups or
 * description.
 */
using System;
using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    internal class StringCube : ICube
    {
        private string _name;
        
        public StringCube(string name)
        {
            this.Name = name;
        }

        #region Properties


        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public string UniqueName
        {
            get { return _name; }
        }

        public string Caption
        {
            // Even Caption throws, so code that displays a cube caption must not receive this
            // type.
            get { throw new NotSupportedException(); }
        }

        public string Description
        {
            get { throw new NotSupportedException(); }
        }

        public OlapElementCollection<IMeasure> Measures
        {
            get { throw new NotSupportedException(); }
        }

        public OlapElementCollection<IDimension> Dimensions
        {
            get { throw new NotSupportedException(); }
        }

        public OlapElementCollection<IMeasureGroup> MeasureGroups
        {
            get { throw new NotSupportedException(); }
        }

        public Dictionary<IMeasureGroup, List<IDimension>> MeasureGroupDimensions
        {
            get { throw new NotSupportedException(); }
        }

        #endregion
    }
}
