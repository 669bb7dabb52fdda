// Stand-in for the phone's UI thread: one loop that runs the work posted to it, so that every
// await in the app's pages comes back to the thread that runs the loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace FENTEVEX.StandIn
{
    public sealed class UiLoop : SynchronizationContext, IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        /// <summary>
        /// How long nothing may be queued and no request be in flight before the app counts as
        /// settled; it covers the step between a response and the continuation it posts.
        /// </summary>
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);

        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        int requests;

        public UiLoop()
        {
            DiagnosticListener.AllListeners.Subscribe(this);
        }

        public Thread Thread { get; private set; }

        /// <summary>
        /// Runs after each piece of work, as a renderer would look at what changed.
        /// </summary>
        public event Action AfterWork;

        /// <summary>
        /// Makes the calling thread the UI thread.
        /// </summary>
        public void Enter()
        {
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add((d, state));
        }

        /// <summary>
        /// Runs the queued work until the app has settled: nothing queued and no HTTP request in
        /// flight. False when it has not settled within the time-out.
        /// </summary>
        public bool RunUntilSettled(TimeSpan timeout)
        {
            var clock = Stopwatch.StartNew();
            var quietSince = clock.Elapsed;
            while (true)
            {
                if (queue.TryTake(out var work, 10))
                {
                    work.callback(work.state);
                    AfterWork?.Invoke();
                    quietSince = clock.Elapsed;
                }
                else if (Volatile.Read(ref requests) > 0)
                    quietSince = clock.Elapsed;
                else if (clock.Elapsed - quietSince >= Quiet)
                    return true;
                if (clock.Elapsed > timeout)
                    return false;
            }
        }

        void IObserver<DiagnosticListener>.OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this);
        }

        void IObserver<KeyValuePair<string, object>>.OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref requests);
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref requests);
        }

        void IObserver<DiagnosticListener>.OnCompleted()
        {
        }

        void IObserver<DiagnosticListener>.OnError(Exception error)
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnCompleted()
        {
        }

        void IObserver<KeyValuePair<string, object>>.OnError(Exception error)
        {
        }
    }
}
