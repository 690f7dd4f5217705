// Written for the missing code-generation marker attributes of this assembly (Widget, SuppressWidgetMember,
// JAVASuppressWidgetMember) that the engine's classes and members carry. They mark; they do nothing.
using System;

namespace Infragistics.Controls.DataSource
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
	internal sealed class WidgetAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class SuppressWidgetMemberAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.All)]
	internal sealed class JAVASuppressWidgetMemberAttribute : Attribute
	{
	}
}
