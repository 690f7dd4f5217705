/*
 * Builds a fixed in-memory list of thirteen InternalError records at construction and exposes it
 * through the Errors property. Being an ObservableCollection, it tells bound views when items are
 * added or removed.
 */
using System.Collections.ObjectModel;

namespace WpfApplication1
{
   public class ViewModel
    {
        public ViewModel()
        {
            // Ids run 1 to 13 and are unique, but ErrorId repeats (406 at Ids 1 and 8, 408 at Ids
            // 6 and 9), so only Id identifies a row.
            Errors = new ObservableCollection<InternalError>
            {
                new InternalError { Id = 1, ErrorId = 406 },
                new InternalError { Id = 2, ErrorId = 400 },
                new InternalError { Id = 3, ErrorId = 403 },
                new InternalError { Id = 4, ErrorId = 401 },
                new InternalError { Id = 5, ErrorId = 404 },
                new InternalError { Id = 6, ErrorId = 408 },
                new InternalError { Id = 7, ErrorId = 411 },
                new InternalError { Id = 8, ErrorId = 406 },
                new InternalError { Id = 9, ErrorId = 408 },
                new InternalError { Id = 10, ErrorId = 410 },
                new InternalError { Id = 11, ErrorId = 402 },
                new InternalError { Id = 12, ErrorId = 405 },
                new InternalError { Id = 13, ErrorId = 407 },
            };
        }
        /// <summary>
        /// ViewModel raises no property-change notification, so assigning a new collection here
        /// after binding is not seen by the view.
        /// </summary>
        public ObservableCollection<InternalError> Errors { get; set; }

    }
}
