/*
 * A marker attribute with no values that can be placed on assemblies and classes, so only its
 * presence carries meaning.
 */
namespace Infragistics.Reports
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute, AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class)]
    internal sealed class VisibleInObjectDataSourceWizardAttribute : Attribute
    {
        public VisibleInObjectDataSourceWizardAttribute()
        { }
    }
}
