// Part of the stand-in for Revit's API: transactions, which track their status and roll the store back.
using System;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed, Pending, Error, Proceed }

    public partial class Transaction : IDisposable
    {
        readonly Document document;
        string name;
        object snapshot;
        TransactionStatus status = TransactionStatus.Uninitialized;

        public Transaction(Document document) : this(document, "") { }
        public Transaction(Document document, string name) { this.document = document; this.name = name; }

        public TransactionStatus Start(string transactionName) { name = transactionName; return Start(); }

        public TransactionStatus Start()
        {
            if (status != TransactionStatus.Uninitialized || document.openTransaction != null)
                throw new Exceptions.InvalidOperationException("Starting a new transaction is not permitted: another transaction is already started.");
            snapshot = document.TakeSnapshot();
            document.openTransaction = this;
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Commit()
        {
            CheckStarted();
            document.RegenerateCurtainGrids();
            document.RunUpdaters(snapshot);
            document.openTransaction = null;
            status = TransactionStatus.Committed;
            document.Changed(snapshot);
            return status;
        }

        public TransactionStatus RollBack()
        {
            CheckStarted();
            document.RestoreSnapshot(snapshot);
            document.openTransaction = null;
            return status = TransactionStatus.RolledBack;
        }

        /// <summary>Closes the transaction without touching the store (a group rolling back over it).</summary>
        internal void Abandon() { document.openTransaction = null; status = TransactionStatus.RolledBack; }

        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status != TransactionStatus.Uninitialized;
        public bool HasEnded() => status == TransactionStatus.Committed || status == TransactionStatus.RolledBack;
        public string GetName() => name;

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }

        void CheckStarted()
        {
            if (status != TransactionStatus.Started) throw new Exceptions.InvalidOperationException("The transaction has not been started.");
        }
    }

    public class SubTransaction : IDisposable
    {
        readonly Document document;
        object snapshot;
        TransactionStatus status = TransactionStatus.Uninitialized;

        public SubTransaction(Document document) { this.document = document; }

        public TransactionStatus Start()
        {
            if (document.openTransaction == null)
                throw new Exceptions.InvalidOperationException("A sub-transaction can only be started inside a transaction.");
            snapshot = document.TakeSnapshot();
            return status = TransactionStatus.Started;
        }

        /// <summary>
        /// Sets Committed even when the sub-transaction was never started or has already ended,
        /// unlike Revit, which throws InvalidOperationException unless it is started.
        /// </summary>
        public TransactionStatus Commit() => status = TransactionStatus.Committed;

        public TransactionStatus RollBack()
        {
            document.RestoreSnapshot(snapshot);
            return status = TransactionStatus.RolledBack;
        }

        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status != TransactionStatus.Uninitialized;
        public bool HasEnded() => status == TransactionStatus.Committed || status == TransactionStatus.RolledBack;

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }

    public class TransactionGroup : IDisposable
    {
        readonly Document document;
        object snapshot;
        TransactionStatus status = TransactionStatus.Uninitialized;

        public TransactionGroup(Document document) : this(document, "") { }
        /// <summary>
        /// The name is dropped, unlike Revit, which keeps it as the group's name.
        /// </summary>
        public TransactionGroup(Document document, string name) { this.document = document; }

        public TransactionStatus Start()
        {
            if (document.openTransaction != null)
                throw new Exceptions.InvalidOperationException("A transaction group cannot be started while a transaction is open.");
            snapshot = document.TakeSnapshot();
            return status = TransactionStatus.Started;
        }

        /// <summary>
        /// Does the same as Assimilate here, unlike Revit, where Commit keeps the group's
        /// transactions separate and Assimilate merges them into one.
        /// </summary>
        public TransactionStatus Commit() => Assimilate();

        public TransactionStatus Assimilate()
        {
            if (document.openTransaction != null)
                throw new Exceptions.InvalidOperationException("A transaction group cannot be closed while a transaction is open.");
            return status = TransactionStatus.Committed;
        }

        /// <summary>Restores the store as it was at Start; a transaction still open inside is closed as rolled back.</summary>
        public TransactionStatus RollBack()
        {
            document.openTransaction?.Abandon();
            document.RestoreSnapshot(snapshot);
            return status = TransactionStatus.RolledBack;
        }

        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status != TransactionStatus.Uninitialized;
        public bool HasEnded() => status == TransactionStatus.Committed || status == TransactionStatus.RolledBack;

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }
}
