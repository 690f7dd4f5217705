using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Infragistics.Controls.DataSource;
using Xunit;
using Engine = Infragistics.Controls.DataSource.Implementation.LocalDataSource;

namespace DataSource.Tests
{
    public class Person
    {
        [Key]
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Runs Execute at once and queued actions when Run is called, on the test's thread.</summary>
    internal class QueueContext : IDataSourceExecutionContext
    {
        private readonly Queue<Action> _queue = new Queue<Action>();
        public int Enqueued;

        public void Execute(Action action) { action(); }

        public void EnqueueAction(Action action) { Enqueued++; _queue.Enqueue(action); }

        public void Run()
        {
            while (_queue.Count > 0) _queue.Dequeue()();
        }
    }

    internal class RecordingNotifier : IDataSourceUpdateNotifier
    {
        public readonly List<string> Calls = new List<string>();
        public Func<int> Count = () => -1;

        public void NotifySetItem(int index, object oldItem, object newItem) { Calls.Add("set " + index + " n=" + Count()); }
        public void NotifyClearItems() { Calls.Add("clear n=" + Count()); }
        public void NotifyInsertItem(int index, object newItem) { Calls.Add("insert " + index + " n=" + Count()); }
        public void NotifyRemoveItem(int index, object oldItem) { Calls.Add("remove " + index + " n=" + Count()); }
    }

    public class LocalDataSourceEngineTests
    {
        private static ObservableCollection<Person> People()
        {
            return new ObservableCollection<Person>
            {
                new Person { Id = 7, Name = "Ann" },
                new Person { Id = 9, Name = "Bob" },
            };
        }

        private static Engine Create(System.Collections.IEnumerable items, QueueContext context)
        {
            var ds = new Engine();
            ds.ExecutionContext = context;
            ds.ItemsSource = items;
            context.Run();
            return ds;
        }

        [Fact]
        public void ExposesListAsIndexedSourceWithKeyFromSchema()
        {
            var people = People();
            var ds = Create(people, new QueueContext());

            Assert.Equal(2, ds.ActualCount);
            Assert.Same(people[1], ds.GetItemAtIndex(1));
            Assert.Equal("Ann", ds.GetItemPropertyAtIndex(0, "Name"));
            Assert.Equal(1, ds.IndexOfItem(people[1]));
            Assert.Equal(new[] { "Id" }, ds.ActualPrimaryKey);
            Assert.Equal(1, ds.IndexOfKey(new object[] { 9 }));
            Assert.Equal(-1, ds.IndexOfKey(new object[] { 8 }));
        }

        [Fact]
        public void PrimaryKeySetByUserReplacesTheSchemaKey()
        {
            var ds = Create(People(), new QueueContext());

            ds.PrimaryKey = new[] { "Name" };

            Assert.Equal(new[] { "Name" }, ds.ActualPrimaryKey);
            Assert.Equal(0, ds.IndexOfKey(new object[] { "Ann" }));
        }

        [Fact]
        public void RefreshesCollapseAndWaitWhileDeferred()
        {
            var context = new QueueContext();
            var ds = Create(People(), context);
            int before = context.Enqueued;

            ds.DeferAutoRefresh = true;
            ds.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            ds.QueueAutoRefresh();
            Assert.Equal(before, context.Enqueued);

            ds.DeferAutoRefresh = false;
            ds.QueueAutoRefresh();
            ds.QueueAutoRefresh();
            Assert.True(ds._autoRefreshQueued);
            context.Run();
            Assert.False(ds._autoRefreshQueued);
            // One refresh for the data source and one for its provider.
            Assert.Equal(before + 2, context.Enqueued);
        }

        [Fact]
        public void ForwardsCollectionChangesAfterUpdatingCount()
        {
            var people = People();
            var ds = Create(people, new QueueContext());
            var notifier = new RecordingNotifier { Count = () => ds.ActualCount };
            ds.UpdateNotifier = notifier;

            people.Add(new Person { Id = 1 });
            people[0] = new Person { Id = 2 };
            people.RemoveAt(1);
            people.Clear();

            Assert.Equal(new[] { "insert 2 n=3", "set 0 n=3", "remove 1 n=2", "clear n=0" }, notifier.Calls);
        }

        [Fact]
        public void NotifyCallsOnTheSourceComeBackThroughTheProvider()
        {
            var items = new List<Person>(People());
            var ds = Create(items, new QueueContext());
            var notifier = new RecordingNotifier { Count = () => ds.ActualCount };
            ds.UpdateNotifier = notifier;

            items.Add(new Person { Id = 3 });
            ds.NotifyInsertItem(2, items[2]);

            Assert.Equal(new[] { "insert 2 n=3" }, notifier.Calls);
        }

        [Fact]
        public void SortAndFilterFollowTheCurrentProviderOnly()
        {
            var ds = Create(People(), new QueueContext());
            var first = (DataSourceLocalDataProvider)ds.ActualDataProvider;
            ds.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Descending));
            ds.FilterExpressions.Add("Id > 1");
            Assert.Equal(ds.SortDescriptions, first.SortDescriptions);
            Assert.Equal(new object[] { "Id > 1" }, first.FilterExpressions);

            var second = new DataSourceLocalDataProvider();
            ds.DataProvider = second;
            ds.SortDescriptions.RemoveAt(0);

            Assert.Single(first.SortDescriptions);
            Assert.Empty(second.SortDescriptions);
            Assert.Equal(new object[] { "Id > 1" }, second.FilterExpressions);
            Assert.Same(ds.ItemsSource, second.ItemsSource);
            Assert.Null(first.ItemsSource);
        }

        [Fact]
        public void SchemaChangeIsReportedOnceWithSchemaAndCount()
        {
            var context = new QueueContext();
            var ds = new Engine { ExecutionContext = context };
            var seen = new List<DataSourceSchemaChangedEventArgs>();
            ds.SchemaChanged += (s, e) => seen.Add(e);

            ds.ItemsSource = People();
            context.Run();
            ds.ItemsSource = new[] { "x", "y", "z" };
            context.Run();

            Assert.Equal(2, seen.Count);
            Assert.Equal(new[] { "Id", "Name" }, seen[0].Schema.PropertyNames);
            Assert.Equal(2, seen[0].Count);
            Assert.Equal(new[] { "Length" }, seen[1].Schema.PropertyNames);
            Assert.Equal(3, seen[1].Count);
        }

        [Fact]
        public void SchemaChangeWhileDeferredIsAppliedAtOnce()
        {
            var context = new QueueContext();
            var ds = new Engine { ExecutionContext = context, DeferAutoRefresh = true };
            int raised = 0;
            ds.SchemaChanged += (s, e) => raised++;

            ds.ItemsSource = People();
            ds.ActualDataProvider.Refresh();

            Assert.Equal(1, raised);
            Assert.Equal(2, ds.ActualCount);
            Assert.NotNull(ds.ActualSchema);
        }
    }
}
