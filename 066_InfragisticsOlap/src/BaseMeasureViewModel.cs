/*
 * Wraps one OLAP measure together with the view model, data provider and cube it came from, and
 * exposes the measure's caption for display in an area. The public constructor sets all four
 * references, and the private setters keep them fixed afterwards. CompareTo serves only as an
 * equality test against another measure view model.
 */
using System;
using Infragistics.Olap.Data;

namespace Infragistics.Olap
{
    public class BaseMeasureViewModel: IMeasureViewModel
    {
        #region Constructors

        public BaseMeasureViewModel(IOlapViewModel olapViewModel, IDataProvider provider, ICube cube, IMeasure measure)
        {
            
            this.ViewModel = olapViewModel;
            this.DataProvider = provider;
            this.Cube = cube;
            this.Measure = measure;
        }

        /// <summary>
        /// Leaves every property null, so Caption then returns null instead of throwing.
        /// </summary>
        protected BaseMeasureViewModel()
        { 
            
        }
        #endregion

        #region Properties

        #region DataProvider

        public IDataProvider DataProvider { get; private set; } 

        #endregion // DataProvider

        #region Measure

        public IMeasure Measure { get; private set; } 

        #endregion // Measure

        #region ViewModel

        public IOlapViewModel ViewModel { get; private set; } 

        #endregion // ViewModel


        #region IAreaItemViewModel Memebers

        #region Caption

        public string Caption
        {
            get
            {
                if (this.Measure == null)
                {
                    return null;
                }
                return this.Measure.Caption;
            }
        }

        #endregion // Caption 

        #endregion // IAreaItemViewModel Memebers

        #region Cube 
        public ICube Cube { get; private set; } 
        #endregion // Cube

        #endregion

        #region IComparable Members

        #region CompareTo

        public int CompareTo(object obj)
        {
            IMeasureViewModel measureVM = obj as IMeasureViewModel;
            // Returns 0 only when the other object is a measure view model whose measure equals
            // this one; any other input, including null or a different type, yields -1, so no
            // ordering is ever reported.
            if (measureVM != null && measureVM.Measure != null && measureVM.Measure.Equals(this.Measure))
                return 0;

            return -1;
        }

        #endregion // CompareTo

        #endregion // IComparable Members
    }
}
