using System;

namespace PellaTix
{
    /// <summary>
    /// Runs a function, normally on a worker thread, and keeps its result for the thread that
    /// joins it. An exception of the function is kept too and thrown again when Result is read.
    /// </summary>
    class ThreadedMethod<T>
    {
        private T _result;
        private Exception _error;

        public void ExecuteMethod(Func<T> method)
        {
            try
            {
                _result = method();
            }
            catch (Exception ex)
            {
                _error = ex;
            }
        }

        public T Result
        {
            get
            {
                if (_error != null)
                    throw new FactoryServiceException("Private key computation failed: " + _error.Message, _error, "ThreadedMethod");
                return _result;
            }
        }
    }
}
