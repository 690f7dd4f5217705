using System;
using System.Linq;

namespace Infragistics.Models.Data.Transactions
{
    #region ### TransactionManager

    public partial class TransactionManager : ITransactionManager
    {
        /// <summary>
        /// Top of the transaction stack; each transaction links to its enclosing one through
        /// Parent, so null means none is in progress.
        /// </summary>
        private DataTransaction _active;

        #region ### InProgress

        /// <summary>
        /// Gets the value indicating if a transaction is in progress.
        /// </summary>
        public bool InProgress { get { return this.ActiveTransaction != null; } }

        #endregion // ### InProgress

        #region ### ActiveTransaction

        /// <summary>
        /// Gets a transaction which is currently in progress.
        /// </summary>
        public DataTransaction ActiveTransaction { get { return _active; } protected set { _active = value; } }

        #endregion // ### ActiveTransaction

        #region ### SupportsNestedTransactions

        /// <summary>
        /// Gets or sets a value indicating if the transaction manager should support nested transactions.
        /// The default value of this property is false.
        /// </summary>
        public bool SupportsNestedTransactions { get; set; }

        #endregion // ### SupportsNestedTransactions

        #region ### Autocommit

        /// <summary>
        /// Gets or sets a value indicating if the changes made to the data should be automatically committed.
        /// </summary>
        /// <remarks>
        /// If this property is set to True then all changes made to the data objects will be automatically committed
        /// without a need to call the <see cref="DataTransaction.Commit"/> method.  The changes are effectively committed within the time the
        /// change is made.  This is a useful mode when the data model is loaded from a store when it is acceptable
        /// for the changes to be immediately persisted to the store.
        /// By default, this property is set to False.
        /// </remarks>
        public bool Autocommit { get; set; }

        #endregion // ### Autocommit

        #region ### Manage

        /// <summary>
        /// Attaches a data object and its children to the transaction manager.
        /// </summary>
        /// <param name="obj">The root owner of the data.</param>
        /// <remarks>
        /// One the data is attached a transaction can be initiated to deal with subsequent changes made to the given object.
        /// </remarks>
        public void Manage(DataObject obj)
        {
            // A new attaching context is created per call, so each managed root gets its own
            // context bound to this manager.
            var context = new AttachingContext(this);
            context.Attach(obj);
        }

        #endregion // ### Manage

        #region ### Detach

        public void Detach(DataObject obj)
        {
            // Ownership is checked through the object's context, so an object attached by another
            // manager, or never attached, is rejected rather than detached.
            var ctx = obj.DataContext as AttachingContext;
            if (ctx == null || ctx.Manager != this)
                throw new ArgumentException(SR.NotOwnedByThisTransactionManager);

            ctx.Detach(obj);
        }

        #endregion // ### Detach
    }

    #endregion

    #region ### TransactionManager

    public partial class TransactionManager : ITransactionManager
    {
        #region ### BeginTransaction

        /// <summary>
        /// Begins a transaction opeation.
        /// </summary>
        /// <returns>An object instance which represents a transaction.</returns>
        public virtual DataTransaction BeginTransaction()
        {
            // Without nesting support only one transaction may be open at a time; with it, the new
            // one becomes a child of the active one.
            if (!this.SupportsNestedTransactions && this.ActiveTransaction != null)
                throw new InvalidOperationException(SR.TransactionAlreadyInProgress);

            // CreateTransaction reads ActiveTransaction as the parent, so it must run before
            // _active is replaced.
            DataTransaction tx = this.CreateTransaction();

            // The new transaction is made active before Started fires, so handlers already see
            // InProgress as true.
            _active = tx;

            // The handler field is read twice; a handler removed between the test and the call on
            // another thread would cause a null reference.
            if (this.Started != null)
                this.Started(this, new DataTransactionEventArgs(tx));

            return tx;
        }

        #endregion // ### BeginTransaction

        #region ### Started

        public event EventHandler<DataTransactionEventArgs> Started;

        #endregion // ### Started

        #region ### BeforeCommit

        /// <summary>
        /// Raised with empty arguments; handlers cannot tell which transaction is committing from
        /// these arguments.
        /// </summary>
        public event EventHandler<EventArgs> BeforeCommit;

        /// <summary>
        /// Called from outside this class before a commit completes.
        /// </summary>
        internal void NotifyBeforeCommit()
        {
            if (this.BeforeCommit != null)
                this.BeforeCommit(this, EventArgs.Empty);
        }

        #endregion // ### BeforeCommit

        #region ### Ended

        public event EventHandler<DataTransactionEventArgs> Ended;
 
        internal void NotifyTransactionEnded(DataTransaction transaction)
        {
            if (this.Ended != null)
                this.Ended(this, new DataTransactionEventArgs(transaction));
        }

        #endregion // ### Ended

        #region ### RejectTransaction

        /// <summary>
        /// Pops the stack back to the enclosing transaction; _active must not be null here, and the
        /// rejected transaction is assumed to be the active one.
        /// </summary>
        protected internal virtual void RejectTransaction()
        {
            _active = _active.Parent;
        }

        #endregion // ### RejectTransaction

        #region ### CommitTransaction

        /// <summary>
        /// Pops to the parent regardless of which transaction is passed in, so commits must come in
        /// innermost-first order.
        /// </summary>
        protected internal virtual void CommitTransaction(DataTransaction transaction)
        {
            _active = _active.Parent;
        }

        #endregion // ### CommitTransaction

        #region ### CreateTransaction

        protected virtual DataTransaction CreateTransaction()
        {
            return new DataTransaction(this, this.ActiveTransaction);
        }

        #endregion // ### CreateTransaction
    }

    #endregion // ### TransactionManager

    #region ### DocumentTransactionManager

    public partial class DocumentTransactionManager : TransactionManager
    {
        #region ### GetOwnerDocument

        /// <summary>
        /// Retrieves a document which is an owner of a given <see cref="DataObject"/> instance.
        /// </summary>
        /// <param name="obj">A data object.</param>
        /// <returns>
        /// A <see cref="DataDocument"/> instance which is the root of the object hierarchy 
        /// which the given data object is a part of or null if the object was not attached
        /// to a document transaction manager.
        /// </returns>
        public static DataDocument GetOwnerDocument(DataObject obj)
        {
            // Objects not attached through a document context yield null instead of throwing.
            var ctx = obj.DataContext as IDataDocumentContext;
            if (ctx == null)
                return null;

            return ctx.Document;
        }

        #endregion // ### GetOwnerDocument

        #region ### GetLastModificationTime

        /// <summary>
        /// Retrieves the last modification time for a document in which the given <see cref="DataObject"/>
        /// is a root object.
        /// </summary>
        /// <param name="obj">A data object.</param>
        /// <returns>
        /// The date and time representing the time when the document was modified last time or
        /// <see cref="DateTime.MinValue"/> if the object was not attached to a document transaction manager. 
        /// </returns>
        public static DateTime GetLastModificationTime(DataObject obj)
        {
            var ctx = obj.DataContext as IDataDocumentContext;
            if (ctx == null)
                return new DateTime(0);

            return ctx.LastModificationTime;
        }

        #endregion // ### GetLastModificationTime

        #region ### Manage

        public virtual void Manage(DataDocument document)
        {
            var ctx = this.CreateContext(document);
            ctx.Attach();
        }

        #endregion // ### Manage

        #region ### Detach

        /// <summary>
        /// The context is not null-checked; a document that was never managed fails here with a
        /// null reference.
        /// </summary>
        public void Detach(DataDocument document)
        {
            var ctx = document.RootObject.DataContext as IDataDocumentContext;

            ctx.Detach();
        }

        #endregion // ### Detach
    }

    #endregion // ### DocumentTransactionManager

    #region ### DocumentTransactionManager

    public partial class DocumentTransactionManager : TransactionManager
    {
        #region ### CommitTransaction

        /// <summary>
        /// The base pops the active transaction first, so handlers reached from MarkModified
        /// already see the parent as active.
        /// </summary>
        protected internal override void CommitTransaction(DataTransaction transaction)
        {
            base.CommitTransaction(transaction); // this sets the ActiveTransaction to parent

            DataDocument lastDocumentMarked = null;

            // Operations whose objects are not attached to a document context are skipped.
            int operationsCount = transaction.Operations.Length;

            for (int i = 0; i < operationsCount; i++)
            {
                DataOperation op = transaction.Operations[i];
                IDataDocumentContext ctx = GetDataDocumentContext(op.Object);
                if (ctx != null)
                {
                    DataDocument doc = ctx.Document;

                    // Only consecutive repeats are collapsed, so operations alternating A, B, A
                    // mark A twice; MarkModified is assumed harmless to repeat.
                    if (!object.ReferenceEquals(doc, lastDocumentMarked))
                    {
                        ctx.MarkModified();
                        lastDocumentMarked = doc;
                    }
                }
            }
        }

        #endregion // ### CommitTransaction

        #region ### CreateContext

        protected virtual IDataDocumentContext CreateContext(DataDocument document)
        {
            return new DataDocumentContext(this, document);
        }

        #endregion // ### CreateContext

        #region ### GetDataDocumentContext

        protected IDataDocumentContext GetDataDocumentContext(DataDocument document)
        {
            return this.GetDataDocumentContext(document.RootObject);
        }

        protected IDataDocumentContext GetDataDocumentContext(DataObject obj)
        {
            return obj.DataContext as IDataDocumentContext;
        }

        #endregion // ### GetDataDocumentContext
    }

    #endregion
}
