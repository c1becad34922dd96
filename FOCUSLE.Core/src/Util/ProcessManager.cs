/*
 * Starts another program and reports its exit through an event, behind interfaces so that callers
 * get instances from a factory. The Process is set up in the constructor and launched by Start.
 * OnExit is raised, with the manager as sender, when the program ends, and Dispose releases the
 * Process object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace FOCUSLE.Util
{
    public interface IProcessManager : IDisposable
    {
        event EventHandler OnExit;
        void Start();
    }

    public interface IProcessManagerFactory
    {
        IProcessManager CreateProcessManager(string fileName, List<string> arguments, int timeoutMilliseconds);
    }

    public class ProcessManagerException : Exception
    {
        public ProcessManagerException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class ProcessManagerFactory : IProcessManagerFactory
    {
        public IProcessManager CreateProcessManager(string fileName, List<string> arguments, int timeoutMilliseconds)
        {
            return new ProcessManager(fileName, arguments);
        }
    }

    /// <summary>
    /// 別プログラムを起動し、終了を知らせる
    /// </summary>
    public class ProcessManager : IProcessManager
    {
        private readonly Process _process;

        public event EventHandler OnExit;

        public ProcessManager(string fileName, List<string> arguments)
        {
            // UseShellExecute false runs fileName directly as an executable, with the arguments
            // joined by single spaces. Without EnableRaisingEvents, Exited, and so OnExit, would
            // never fire.
            _process = new Process
            {
                StartInfo = new ProcessStartInfo(fileName, string.Join(" ", arguments)) { UseShellExecute = false },
                EnableRaisingEvents = true
            };
            // With no SynchronizingObject set, Process raises Exited on a thread-pool thread, so
            // OnExit handlers may run off the UI thread.
            _process.Exited += (s, e) => OnExit?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 起動する。起動できない時はProcessManagerException
        /// </summary>
        public void Start()
        {
            try
            {
                _process.Start();
            }
            catch (Exception ex)
            {
                // Any start failure, such as a missing file, is rethrown as
                // ProcessManagerException naming the file, with the original exception kept as the
                // inner exception.
                throw new ProcessManagerException("cannot start " + _process.StartInfo.FileName, ex);
            }
        }

        public void Dispose()
        {
            _process.Dispose();
        }
    }
}
