// Stand-in for the phone's UI thread: one loop that runs the work posted to it, so that every
// await in the app's pages comes back to the thread that runs the loop.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Threading;

namespace FENTEVEX.StandIn
{
    public sealed class UiLoop : SynchronizationContext
    {
        /// <summary>
        /// How long nothing may be queued and no request be in flight before the app counts as
        /// settled; it covers the step between a request's end and the continuation it posts.
        /// </summary>
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(150);

        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly HttpRequests requests = new HttpRequests();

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
                else if (requests.InFlight > 0)
                    quietSince = clock.Elapsed;
                else if (clock.Elapsed - quietSince >= Quiet)
                    return true;
                if (clock.Elapsed > timeout)
                    return false;
            }
        }

        /// <summary>
        /// Counts the HttpClient requests in flight from System.Net.Http's events, which HttpClient
        /// writes on the caller's thread as a request starts and once its response is read.
        /// </summary>
        sealed class HttpRequests : EventListener
        {
            int inFlight;

            public int InFlight => Volatile.Read(ref inFlight);

            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Net.Http")
                    EnableEvents(source, EventLevel.Informational);
            }

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                if (e.EventName == "RequestStart")
                    Interlocked.Increment(ref inFlight);
                else if (e.EventName == "RequestStop")
                    Interlocked.Decrement(ref inFlight);
            }
        }
    }
}
