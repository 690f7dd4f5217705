namespace Infragistics.Windows.DataPresenter
{
	#region Disposable

	/// <summary>
	/// Tracks whether the synchronizers sharing this object have been disposed, so that
	/// a disposed instance is not reused.
	/// </summary>
	internal class Disposable
	{
		/// <summary>
		/// Shared by parent and child synchronizers, so one Dispose marks the whole chain as
		/// disposed.
		/// </summary>
		private bool _isDisposed;

		/// <summary>
		/// Returns true if this object has been disposed
		/// </summary>
		public bool IsDisposed
		{
			get
			{
				return _isDisposed;
			}
		}

		/// <summary>
		/// Called when this object is no longer used and its resources can be
		/// freed up.
		/// </summary>
		public void Dispose()
		{
			_isDisposed = true;
		}
	}
	#endregion // Disposable
}
