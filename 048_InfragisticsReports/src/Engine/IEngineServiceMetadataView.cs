/*
 * Metadata for exported engine services: the service type and an integer engine mode.
 */
using System;

namespace Infragistics.Reports.Engine
{
	public interface IEngineServiceMetadataView
	{
		Type ServiceType { get; }

		Int32 EngineMode { get; }
	}
}
