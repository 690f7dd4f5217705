/*
 * Metadata for lazily imported control factories, giving the control type they target.
 */
using System;

namespace Infragistics.Reports.Engine
{
	public interface IControlFactoryMetadataView
	{
		Type ControlType { get; }
	}
}
