/*
 * Holds a list of named test results for binding and can swap it for a second fixed set. The
 * constructor loads the first set. LoadNewData replaces the whole list. Each replacement goes
 * through the ModelList setter, which raises PropertyChanged so bound views re-read the property.
 */
using Infragiestics_DragDropControls.Model;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragiestics_DragDropControls
{
    public class LandingPageViewModel : INotifyPropertyChanged
	{
		private List<TestModel> _ModelList;
		/// <summary>
		/// Views see changes only when a new list is assigned here; adding to or removing from the
		/// current List raises no notification.
		/// </summary>
		public List<TestModel> ModelList
		{
			get { return _ModelList; }
			set
			{
				_ModelList = value;
				OnPropertyChanged("ModelList");
			}
		}
		public LandingPageViewModel()
		{
			FillData();
		}
		private void FillData()
		{
			// Each test has one count entry, and the pairs need not match a fixed total, e.g.
			// Test4 has 2 passed and 40 failed.
			ModelList = new List<TestModel>
			{
				new TestModel
				{
					TestName = "Test1",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 60,
							FailedCount = 40
						}
					}
				},
				 new TestModel
				{
					TestName = "Test2",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 80,
							FailedCount = 20
						}
					}
				},
				new TestModel
				{
					TestName = "Test3",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 40,
							FailedCount = 60
						}
					}
				},
				new TestModel
				{
					TestName = "Test4",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 2,
							FailedCount = 40
						}
					}
				}

			};
		}
		public List<TestModel> LoadNewData() {
			ModelList = new List<TestModel>
			{
				new TestModel
				{
					TestName = "Test1",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 20,
							FailedCount = 80
						}
					}
				},
				 new TestModel
				{
					TestName = "Test2",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 50,
							FailedCount = 40
						}
					}
				},
				new TestModel
				{
					TestName = "Test3",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 40,
							FailedCount = 40
						}
					}
				},
				new TestModel
				{
					TestName = "Test4",
					TotalCount = new List<TotalCountModel>
					{
						new TotalCountModel
						{
							PassedCount = 90,
							FailedCount = 2
						}
					}
				}

			};
			// Returns the instance just stored through the ModelList setter, so the notification
			// has already been raised.
			return ModelList;
		}
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate first keeps the null check and the call on the same value if a
			// handler unsubscribes in between.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
