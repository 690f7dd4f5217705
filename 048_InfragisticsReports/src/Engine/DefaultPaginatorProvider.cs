/*
 * Declares five MEF export attributes for factory methods, one for each engine role: validator,
 * planner, processor, measurer and paginator. Each records the control type it serves.
 * MetadataAttribute publishes that ControlType property as export metadata, so importers can
 * select the factory for a given control type.
 */
using System;
using System.ComponentModel.Composition;

namespace Infragistics.Reports.Engine
{
    /// <summary>
    /// Only methods may carry this attribute, at most once each, so one method exports one
    /// validator factory for one control type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [MetadataAttribute]
    internal sealed class ControlValidatorFactoryAttribute : ExportAttribute
    {
        public ControlValidatorFactoryAttribute(Type controlType)
        {
            ControlType = controlType;
        }

        public Type ControlType
        {
            // Public so that MEF reads it as metadata, with the property name as the metadata key.
            get; set;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [MetadataAttribute]
    internal sealed class ControlPlannerFactoryAttribute : ExportAttribute
    {
        public ControlPlannerFactoryAttribute(Type controlType)
        {
            ControlType = controlType;
        }

        public Type ControlType
        {
            get; set;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [MetadataAttribute]
    internal sealed class ControlProcessorFactoryAttribute : ExportAttribute
    {
        public ControlProcessorFactoryAttribute(Type controlType)
        {
            ControlType = controlType;
        }

        public Type ControlType
        {
            get; set;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [MetadataAttribute]
    internal sealed class ControlMeasurerFactoryAttribute : ExportAttribute
    {
        public ControlMeasurerFactoryAttribute(Type controlType)
        {
            ControlType = controlType;
        }

        public Type ControlType
        {
            get; set;
        }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [MetadataAttribute]
    internal sealed class ControlPaginatorFactoryAttribute : ExportAttribute
    {
        public ControlPaginatorFactoryAttribute(Type controlType)
        {
            ControlType = controlType;
        }

        public Type ControlType
        {
            // Uses the same ControlType key as the other four attributes, so one metadata view
            // with a ControlType member can read any of them.
            get; set;
        }
    }
}
