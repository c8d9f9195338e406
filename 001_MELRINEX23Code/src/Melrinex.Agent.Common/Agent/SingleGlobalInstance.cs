using System;
using System.Threading;

namespace Melrinex.Agent.Common.Agent
{
    /// <summary>
    /// Holds a named mutex while the instance lives, so only one instance with the same name runs at a time.
    /// </summary>
    public class SingleGlobalInstance : IDisposable
    {
        private readonly Mutex _mutex;
        private readonly bool _hasHandle;

        public SingleGlobalInstance(int timeOut, string name)
        {
            // The "Global\\" prefix makes the mutex visible across all sessions on the machine;
            // backslashes and slashes in the name are replaced by underscores so the name after
            // the prefix contains neither.
            _mutex = new Mutex(false, "Global\\" + name.Replace('\\', '_').Replace('/', '_'));
            try
            {
                _hasHandle = _mutex.WaitOne(timeOut, false);
            }
            catch (AbandonedMutexException)
            {
                // An abandoned mutex is still acquired by this thread, so it counts as held.
                _hasHandle = true;
            }
            if (!_hasHandle)
            {
                _mutex.Close();
                throw new TimeoutException("Timeout waiting for exclusive access on SingleGlobalInstance: " + name);
            }
        }

        public void Dispose()
        {
            // ReleaseMutex is called only when the mutex was acquired, and must run on the thread
            // that acquired it.
            if (_hasHandle)
                _mutex.ReleaseMutex();
            _mutex.Close();
        }
    }
}
