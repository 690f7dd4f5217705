// Enums, delegates, interfaces and event args of the XamGrid that the selection and edit-mode code names
// (written from their use in XamGrid.cs; values beyond those used are not named in the code base).
using System.ComponentModel;
using System.Windows;

namespace Infragistics.Controls.Grids
{
	/// <summary>
	/// What started an action: a mouse click, the keyboard or code.
	/// </summary>
	public enum InvokeAction
	{
		Click,
		Keyboard,
		Code
	}

	/// <summary>
	/// How many items of a kind may be selected.
	/// </summary>
	public enum SelectionType
	{
		None,
		Single,
		Multiple
	}

	/// <summary>
	/// Whether leaving edit mode raises the exiting events and may be vetoed (Default), or only pushes the edits (Forceful).
	/// </summary>
	public enum ExitEditModeBehavior
	{
		Default,
		Forceful
	}

	/// <summary>
	/// Where a cell scrolled into view is placed.
	/// </summary>
	public enum CellAlignment
	{
		NotSet,
		Top,
		Bottom
	}

	/// <summary>
	/// How grouped columns are shown: as group-by rows or as merged cells.
	/// </summary>
	public enum GroupByOperation
	{
		GroupByRows,
		MergeCells
	}

	/// <summary>
	/// The kind of a row.
	/// </summary>
	public enum RowType
	{
		DataRow,
		AddNewRow,
		FilterRow
	}

	/// <summary>
	/// A callback without arguments, called when an asynchronous step such as scrolling has completed.
	/// </summary>
	public delegate void EmptyDelegate();

	/// <summary>
	/// An object that scrolls its content.
	/// </summary>
	public interface IProvideScrollInfo
	{
	}

	/// <summary>
	/// An object whose properties take part in property persistence.
	/// </summary>
	public interface IProvidePropertyPersistenceSettings
	{
	}

	/// <summary>
	/// Arguments of the event raised before a cell leaves edit mode. The new value can be changed, and setting Cancel keeps the cell in edit mode.
	/// </summary>
	public class ExitEditingCellEventArgs : CancelEventArgs
	{
		public Cell Cell { get; set; }
		public object NewValue { get; set; }
		public bool EditingCanceled { get; set; }
		public FrameworkElement Editor { get; set; }
	}
}
