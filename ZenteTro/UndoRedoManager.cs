using System;
using System.Collections.Generic;

namespace ZenteTro
{
    public delegate void UndoRedoOperation<T>(T undoData);

    /// <summary>
    /// Undo and redo stacks of operations. An operation undoes a change, and pushes the operation that redoes it
    /// while it runs; a transaction groups the operations pushed inside it into one step.
    /// </summary>
    public class UndoRedoManager
    {
        private enum UndoRedoState { Idle, Undoing, Redoing }

        private readonly Stack<IUndoRedoEntry> m_UndoStack = new Stack<IUndoRedoEntry>();
        private readonly Stack<IUndoRedoEntry> m_RedoStack = new Stack<IUndoRedoEntry>();
        private UndoRedoState m_State = UndoRedoState.Idle;
        private UndoTransaction m_CurTransaction;

        internal interface IUndoRedoEntry
        {
            void Execute();
        }

        private class UndoRedoEntry<T> : IUndoRedoEntry
        {
            private readonly UndoRedoOperation<T> m_Operation;
            private readonly T m_Data;

            public UndoRedoEntry(UndoRedoOperation<T> operation, T data)
            {
                m_Operation = operation;
                m_Data = data;
            }

            public void Execute()
            {
                m_Operation(m_Data);
            }
        }

        public class UndoTransaction : IDisposable
        {
            private readonly UndoRedoManager m_Manager;
            private readonly bool m_Outermost;
            internal readonly List<IUndoRedoEntry> m_Entries = new List<IUndoRedoEntry>();

            internal UndoTransaction(UndoRedoManager manager, bool outermost)
            {
                m_Manager = manager;
                m_Outermost = outermost;
            }

            public void Dispose()
            {
                // Inner transactions add to the outermost one's list, so only its disposal records
                // a step.
                if ( !m_Outermost ) return;
                // Cleared first so that later Pushes go straight to a stack.
                m_Manager.m_CurTransaction = null;
                // An empty transaction leaves both stacks as they are, so the redo stack is not
                // cleared.
                if ( m_Entries.Count > 0 ) m_Manager.AddEntry(new TransactionEntry(m_Entries));
            }
        }

        private class TransactionEntry : IUndoRedoEntry
        {
            private readonly List<IUndoRedoEntry> m_Entries;

            public TransactionEntry(List<IUndoRedoEntry> entries)
            {
                m_Entries = entries;
            }

            public void Execute()
            {
                // Entries run newest first, undoing the last change before the ones it built on.
                for ( int idx = m_Entries.Count - 1; idx >= 0; --idx ) m_Entries[idx].Execute();
            }
        }

        /// <summary>Operations pushed until the transaction is disposed are undone as one step; a transaction inside another joins it.</summary>
        public UndoTransaction StartTransaction(string description)
        {
            // When nested, this returns a handle whose Dispose does nothing; pushes still go to
            // the outer transaction.
            if ( m_CurTransaction != null ) return new UndoTransaction(this, false);
            m_CurTransaction = new UndoTransaction(this, true);
            return m_CurTransaction;
        }

        public void Push<T>(UndoRedoOperation<T> undoOperation, T undoData, string description)
        {
            IUndoRedoEntry entry = new UndoRedoEntry<T>(undoOperation, undoData);
            if ( m_CurTransaction != null ) m_CurTransaction.m_Entries.Add(entry);
            else AddEntry(entry);
        }

        private void AddEntry(IUndoRedoEntry entry)
        {
            // While undoing, the pushed operation is the redo of that step; while redoing, it is
            // the undo, and the redo stack is kept. Any other push is a new change and drops the
            // redo history.
            switch ( m_State )
            {
                case UndoRedoState.Undoing:
                    m_RedoStack.Push(entry);
                    FireRedoStackStatusChanged();
                    break;
                case UndoRedoState.Redoing:
                    m_UndoStack.Push(entry);
                    FireUndoStackStatusChanged();
                    break;
                default:
                    m_UndoStack.Push(entry);
                    FireUndoStackStatusChanged();
                    if ( m_RedoStack.Count > 0 )
                    {
                        m_RedoStack.Clear();
                        FireRedoStackStatusChanged();
                    }
                    break;
            }
        }

        public bool HasUndoOperations { get { return m_UndoStack.Count > 0; } }

        public bool HasRedoOperations { get { return m_RedoStack.Count > 0; } }

        public void Undo()
        {
            Execute(m_UndoStack, UndoRedoState.Undoing);
            FireUndoStackStatusChanged();
        }

        public void Redo()
        {
            Execute(m_RedoStack, UndoRedoState.Redoing);
            FireRedoStackStatusChanged();
        }

        private void Execute(Stack<IUndoRedoEntry> stack, UndoRedoState state)
        {
            if ( stack.Count == 0 ) return;
            // Popped before it runs, so an entry that throws is gone; the using block still
            // records what it pushed, and finally resets the state.
            IUndoRedoEntry entry = stack.Pop();
            m_State = state;
            try
            {
                // Everything the entry pushes, even from a TransactionEntry of many operations,
                // becomes one step on the opposite stack, because the transaction is disposed
                // while m_State still picks the stack.
                using ( StartTransaction("") )
                {
                    entry.Execute();
                }
            }
            finally
            {
                m_State = UndoRedoState.Idle;
            }
        }

        /// <summary>
        /// Hooks for subclasses; they fire after each stack change and after every Undo or Redo
        /// call, even with an empty stack.
        /// </summary>
        protected virtual void FireUndoStackStatusChanged() { }

        protected virtual void FireRedoStackStatusChanged() { }
    }
}
