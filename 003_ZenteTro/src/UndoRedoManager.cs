using System;

namespace ZenteTro
{
    public delegate void UndoRedoOperation<T>(T undoData);

    public class UndoRedoManager
    {
        public class UndoTransaction : IDisposable
        {
            public void Dispose() { throw new NotImplementedException("issue 4"); }
        }

        public UndoTransaction StartTransaction(string description) { throw new NotImplementedException("issue 4"); }
        public void Push<T>(UndoRedoOperation<T> undoOperation, T undoData, string description) { throw new NotImplementedException("issue 4"); }
        public bool HasUndoOperations { get { throw new NotImplementedException("issue 4"); } }
        public bool HasRedoOperations { get { throw new NotImplementedException("issue 4"); } }
        public void Undo() { throw new NotImplementedException("issue 4"); }
        public void Redo() { throw new NotImplementedException("issue 4"); }
        protected virtual void FireUndoStackStatusChanged() { }
        protected virtual void FireRedoStackStatusChanged() { }
    }
}
