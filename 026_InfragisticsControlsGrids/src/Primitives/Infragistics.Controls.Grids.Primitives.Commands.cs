using System.Linq;
using System.Windows;

namespace Infragistics.Controls.Grids.Primitives
{
	#region Filtering Commands

	/// <summary>
	/// An enumeration of the commands supported by the <see cref="FilterTextBox"/>.
	/// </summary>
	public enum FilterTextBoxCommand
	{
		/// <summary>
		/// Invokes a filter operation. This command requires a contract. The contract can either be a string value,
		/// in which case the command will always act on the TextBox contained within the FilterTextBox, or it can be a text value along
		/// with a reference to a FilterUIType instance f the filterTextBox that contains it.
		/// </summary>
		Filter,

		/// <summary>
		/// Clears the filter text in the text box.
		/// </summary>
		ClearFilterText
	}

	/// <summary>
	/// An enumeration of commands or the <see cref="XamGridPopup"/> control.
	/// </summary>
	public enum XamGridPopupCommand
	{
		/// <summary>
		/// Toggles the isOpen state of the popup.
		/// </summary>
		TogglePopup,

		/// <summary>
		/// Forces the popup to layout it's open state.
		/// </summary>
		OpenPopup,

		/// <summary>
		/// Forces the popup to layout it's closed state.
		/// </summary>
		ClosePopup
	}

	/// <summary>
	/// An enumeration of commands for the <see cref="CustomFilterDialogControl"/> dialog.
	/// </summary>
	public enum CustomFilterDialogControlCommand
	{
		/// <summary>
		/// Accepts the filter that is currently defined in the dialog.
		/// </summary>
		Accept,

		/// <summary>
		/// Closes the dialog without accepting the filter that is currently defined.
		/// </summary>
		Close
	}

	/// <summary>
	/// An enumeration of commands for the <see cref="CompoundFilterDialogControl"/> dialog.
	/// </summary>
	public enum CompoundFilterDialogControlCommand
	{
		/// <summary>
		/// Accepts the filter that is currently defined in the dialog.
		/// </summary>
		Accept,

		/// <summary>
		/// Closes the dialog without accepting the filter that is currently defined.
		/// </summary>
		Close,

		/// <summary>
		/// Applies the currently edited property/action/operand settings to the tree using the current grouping setting as the tree position.
		/// </summary>
		AddToCurrent,

		/// <summary>
		/// Deletes the current condition.
		/// </summary>
		DeleteCondition,

		/// <summary>
		/// Creates an 'and' grouping off of the current location in the filter tree. 
		/// </summary>
		CreateAndGroup,

		/// <summary>
		/// Creates an 'or' grouping off the current condition in the filtering tree.
		/// </summary>
		CreateOrGroup,

		/// <summary>
		/// Logically removes the current condition from the group it belongs to and sets it's bool operator to none.
		/// </summary>
		Ungroup,

		/// <summary>
		/// Toggles the logical operator of the parent container.
		/// </summary>
		ToggleGroup	
	}
	#endregion Filtering Commands

	/// <summary>
	/// Contains a list of commands that relate to the compound filter dialog.
	/// </summary>
	public enum CompoundFilteringDialogCommand
	{
		/// <summary>
		/// Shows the filter dialog given a specified column's bound property name. This command must take a contract of a string value that is the property for the compound expression collection.
		/// </summary>
		ShowCompoundFilterDialog
	}
}
