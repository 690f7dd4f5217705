/*
 * Holds a caption and a collection of measures that are shown together as one area item.
 */
using System.Collections.Generic;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public class MeasureListViewModel: IMeasureListViewModel, IAreaItemViewModel
    {
        #region Constructor

        public MeasureListViewModel(string caption, IList<IMeasure> measures)            
        {
            this.Caption = caption;            
            this.Measures = new OlapElementCollection<IMeasure>(measures);
        }

        #endregion

        #region Methods

        public void UpdateMeasures(IList<IMeasure> measures)
        {    
            
            // Replaces the collection object rather than changing it in place and raises no change
            // notification, so anyone holding the previous Measures keeps the old list.
            this.Measures = new OlapElementCollection<IMeasure>(measures);   
        }
        #endregion

        #region Properties

        #region Measures

        public OlapElementCollection<IMeasure> Measures
        {
            get;
            private set;
        }

        #endregion // Measures    
        #region Caption

        public string Caption
        {
            get;
            private set;
        }

        #endregion
        #endregion
    }
}
