using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Infragistics.Controls.Primitives;

namespace Infragistics.AutomationPeers
{
	/// <summary>
	/// Exposes ExpansionIndicator types to UI Automation.
	/// </summary>
	public class ExpansionIndicatorAutomationPeer : FrameworkElementAutomationPeer, IToggleProvider
	{
		#region Methods

			#region Public

				#region Constructor

					/// <summary>
					/// Initializes an automation peer for the specified object.
					/// </summary>
					/// <param name="owner">The <see cref="ExpansionIndicator"/> that is associated with this type.</param>
					public ExpansionIndicatorAutomationPeer(ExpansionIndicator owner) : base(owner) { }

				#endregion // Constructor

				#region AutomationControlType

					/// <summary>
					/// Gets the control type.
					/// </summary>
					/// <returns>
					/// The control type.
					/// </returns>
					protected override AutomationControlType GetAutomationControlTypeCore()
					{
						// Reported as a checkbox so automation clients treat the arrow as a
						// two-state toggle, matching the toggle pattern this peer supplies.
						return AutomationControlType.CheckBox;
					}

				#endregion // AutomationControlType

				#region ClassName

					/// <summary>
					/// Gets the name of the class that is associated with this type.
					/// </summary>
					/// <returns>
					/// The associated class name.
					/// </returns>
					protected override string GetClassNameCore()
					{
						return "ExpansionIndicator";
					}

				#endregion // ClassName

				#region GetPattern

					/// <summary>
					/// Gets the control patterns that are associated with this object.
					/// </summary>
					/// <param name="patternInterface">The pattern interface being requested.</param>
					/// <returns>This peer for the toggle pattern; otherwise the base implementation's result.</returns>
					public override object GetPattern(PatternInterface patternInterface)
					{
						// Only the toggle pattern is answered by this peer; every other request
						// falls through to the framework default.
						if(patternInterface == PatternInterface.Toggle)
							return this;

						return base.GetPattern(patternInterface);
					}

				#endregion // GetPattern

			#endregion // Public

			#region IToggleProvider Implementation

				/// <summary>
				/// Toggles the <see cref="ExpansionIndicator"/> to its next state.
				/// </summary>
				public void Toggle()
				{
					// The constructor only accepts an ExpansionIndicator, so a null cast here
					// means the owner is not of the expected type, which is reported as an invalid
					// operation.
					ExpansionIndicator valueIndicator = this.Owner as ExpansionIndicator;
					if (valueIndicator == null)
						throw new InvalidOperationException();

					// Disabled controls must not be driven through automation; UI Automation
					// expects ElementNotEnabledException in this case.
					if (!valueIndicator.IsEnabled)
						throw new System.Windows.Automation.ElementNotEnabledException();

					// Only two states exist, so toggling just flips IsExpanded, and the
					// indeterminate state is never produced.
					valueIndicator.IsExpanded = !valueIndicator.IsExpanded;
				}

			#endregion // IToggleProvider Implementation

		#endregion // Methods

		#region Properties

			#region Public

				#region ToggleState

					/// <summary>
					/// Gets an indication of the <see cref="ExpansionIndicator"/>'s current state.
					/// </summary>
					public ToggleState ToggleState
					{
						get
						{
							ExpansionIndicator valueIndicator = this.Owner as ExpansionIndicator;
							if (valueIndicator == null)
								throw new InvalidOperationException();

							// Expanded maps to On and collapsed to Off, so this getter agrees with
							// Toggle: each call moves the state between these two values.
							if (valueIndicator.IsExpanded)
								return ToggleState.On;

							return ToggleState.Off;
						}
					}

				#endregion // ToggleState

			#endregion // Public 

		#endregion // Properties
	}
}
