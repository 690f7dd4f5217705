/*
 * Declares an internal contract that joins the calculation adapter interface with two
 * property-change listener interfaces and adds a settable data presenter reference.
 */
#region Using directives


#endregion // Using directives

namespace Infragistics.Windows.DataPresenter.Calculations
{
    #region IDataPresenterCalculationAdapterInternal Interface

    internal interface IDataPresenterCalculationAdapterInternal :
        IDataPresenterCalculationAdapter,
        IPropertyChangeListener,
        ITypedPropertyChangeListener<object, string>
    {
        #region Properties

        /// <summary>
        /// Has a setter, so code holding only this interface can assign or replace the associated
        /// presenter.
        /// </summary>
        DataPresenterBase DataPresenter { get; set; }

        #endregion //Properties
    }

    #endregion //IDataPresenterCalculationAdapterInternal
}
