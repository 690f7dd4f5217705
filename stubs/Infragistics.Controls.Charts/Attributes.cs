// Code-generator marker attributes that the chart sources carry (widget wrappers, defaults,
// obfuscation); they have no behaviour at run time.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class DontObfuscateAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class TreatAsDPAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class TreatAsPXAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WeakAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class SuppressWidgetMemberAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class TSSuppressWidgetMemberAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WpfSuppressWidgetMemberAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class XamSuppressWidgetMemberAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class XamWrapperAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class XamWrapperCreateDefaultValueAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WidgetElementAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WidgetDependencyPropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WidgetDefaultStringAttribute : Attribute { public WidgetDefaultStringAttribute(string value) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WidgetDefaultNumberAttribute : Attribute { public WidgetDefaultNumberAttribute(double value) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WidgetDefaultBooleanAttribute : Attribute { public WidgetDefaultBooleanAttribute(bool value) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class XamWidgetAttribute : Attribute { public XamWidgetAttribute() { } public XamWidgetAttribute(string name) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WpfWidgetAttribute : Attribute { public WpfWidgetAttribute(string name) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class XamWrapperWidgetAttribute : Attribute { public XamWrapperWidgetAttribute(string name) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WidgetModuleAttribute : Attribute { public WidgetModuleAttribute(string name) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class WidgetAttribute : Attribute { public WidgetAttribute(string name) { } }
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)] internal sealed class MainWidgetAttribute : Attribute { public MainWidgetAttribute(string name) { } }
}
