using System;
using System.Collections.Generic;
using Infragistics.Reports.Instance;

namespace Infragistics.Reports.Engine
{
	internal interface IPagesManager : IEngineService, IDisposable
	{
		/// <summary>
		/// Raised when a page has been saved and is available for retrieval.
		/// </summary>
		event EventHandler<PageAvailableEventArgs> PageCreatedHandler;

		/// <summary>
		/// Adds a new page to the pages manager.
		/// </summary>
		/// <param name="page"></param>
		/// <param name="lastPage"></param>
		void AddNewPage(Page page, bool lastPage);

		/// <summary>
		/// Persists a page to a temporary storage.
		/// In order to access the page, the pages manager will issue <see cref="PageAvailableEventArgs"/> event with the corresponding parameters.
		/// </summary>
		/// <param name="page">Page that is to be saved.</param>
		void SavePage(Page page);

		/// <summary>
		/// Signals that there are no more pages to process.
		/// </summary>
		void Finish();

		/// <summary>
		/// Gets a specific page by its number. 
		/// Page numbers are 1-based.
		/// </summary>
		/// <param name="pageNumber"></param>
		/// <returns></returns>
		Page GetPage(int pageNumber);

		/// <summary>
		/// Gets a specific range of pages.
		/// </summary>
		/// <param name="from"></param>
		/// <param name="to"></param>
		/// <returns></returns>
		IEnumerable<Page> GetPageRange(int from, int to);

		/// <summary>
		/// Gets or sets the total number of pages as <see cref="Int32"/>.
		/// </summary>
		int TotalPages { get; set; }

		/// <summary>
		/// Clears all the manager caches and stored pages.
		/// </summary>
		void ClearAll();


	}
}
