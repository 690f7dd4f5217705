using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Infragistics.AutomationPeers
{
	/// <summary>
	/// Provides a base class from which other types can derive to support use of the <see cref="GetPatternCore"/> method.
	/// </summary>
	public class FrameworkElementAutomationPeerBase : FrameworkElementAutomationPeer
	{
		/// <summary>
		/// Initializes a new FrameworkElementAutomationPeerBase.
		/// </summary>
		/// <param name="owner">
		///     The FrameworkElement that is associated with this automation peer.
		/// </param>
		public FrameworkElementAutomationPeerBase(FrameworkElement owner) : base(owner) { }

		/// <summary>
		/// Returns the object that supports the specified control pattern by delegating to the <see cref="GetPatternCore"/> method.
		/// </summary>
		/// <param name="patternInterface">The pattern interface being requested.</param>
		/// <returns>The object that implements the pattern interface, or null if the specified pattern interface is not implemented by this peer.</returns>
		public sealed override object GetPattern(PatternInterface patternInterface)
		{
			// Sealed so that every derived peer answers pattern requests through GetPatternCore
			// alone, and an override can't skip the shared routing by replacing GetPattern.
			return this.GetPatternCore(patternInterface);
		}

		/// <summary>
		/// Returns the object that supports the specified control pattern. Derived classes can override this method to provide additional patterns.
		/// </summary>
		/// <param name="patternInterface">The pattern interface being requested.</param>
		/// <returns>The object that implements the pattern interface, or null.</returns>
		protected virtual object GetPatternCore(PatternInterface patternInterface)
		{
			// Calls the FrameworkElementAutomationPeer implementation directly rather than
			// GetPattern, because GetPattern routes back here and would recurse without end.
			return base.GetPattern(patternInterface);
		}
	}
}
