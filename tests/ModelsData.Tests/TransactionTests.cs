using System;
using Infragistics.Models.Data;
using Infragistics.Models.Data.Transactions;
using Xunit;

namespace ModelsData.Tests
{
	public class TransactionTests
	{
		[Fact]
		public void RejectUndoesTheChangesAndCommitKeepsThem()
		{
			var root = SerializationTests.Sample();
			var manager = new TransactionManager();
			manager.Manage(root);

			var tx = manager.BeginTransaction();
			root.Name = "Changed";
			root.Friends.RemoveAt(0);
			root.Partner.Age = 99;
			tx.Reject();

			Assert.Equal("Ann", root.Name);
			Assert.Equal("Cid", root.Friends[0].Name);
			Assert.Equal(41, root.Partner.Age);
			Assert.False(manager.InProgress);

			tx = manager.BeginTransaction();
			root.Name = "Kept";
			tx.Commit();
			Assert.Equal("Kept", root.Name);
		}

		[Fact]
		public void RejectingTheOuterTransactionUndoesCommittedInnerOnes()
		{
			var root = SerializationTests.Sample();
			var manager = new TransactionManager { SupportsNestedTransactions = true };
			manager.Manage(root);

			var outer = manager.BeginTransaction();
			var inner = manager.BeginTransaction();
			root.Friends.Add(new Person { Name = "New" });
			inner.Commit();
			Assert.Same(outer, manager.ActiveTransaction);
			outer.Reject();

			Assert.Equal(2, root.Friends.Count);
		}

		[Fact]
		public void SecondTransactionWithoutNestingFails()
		{
			var manager = new TransactionManager();
			manager.BeginTransaction();

			Assert.Throws<InvalidOperationException>(() => manager.BeginTransaction());
		}

		[Fact]
		public void DetachOfObjectOfAnotherManagerFails()
		{
			var root = new Person();
			new TransactionManager().Manage(root);

			Assert.Throws<ArgumentException>(() => new TransactionManager().Detach(root));
		}

		[Fact]
		public void CommitMarksTheDocumentModified()
		{
			var root = SerializationTests.Sample();
			var document = new DataDocument(root);
			var manager = new DocumentTransactionManager { Autocommit = true };
			manager.Manage(document);

			root.Friends[0].Age = 3;

			Assert.Same(document, DocumentTransactionManager.GetOwnerDocument(root.Friends[0]));
			Assert.NotEqual(new DateTime(0), DocumentTransactionManager.GetLastModificationTime(root));
		}
	}
}
