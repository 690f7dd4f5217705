using System;

namespace Infragistics.Models.Data.Adapters
{
	/// <summary>
	/// Exception thrown by factories when attempting to create instances
	/// </summary>
	[Serializable]
	public class FactoryException : Exception
	{
		/// <summary>
		/// Standard fluff constructor
		/// </summary>
		/// <param name="message"></param>
		public FactoryException(string message)
			: base(message)
		{
		}
	}
}
