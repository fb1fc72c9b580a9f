/*
 * Serves HTTP(S) requests using one listener thread and a fixed pool of worker threads. Start
 * binds HTTPS after adding the URL ACL, or plain HTTP when configured. Any failure falls back to
 * plain HTTP and sets IsFallback. The listener thread keeps one BeginGetContext pending. Its
 * callback enqueues each context and releases the semaphore once, and every release wakes one
 * worker, which dequeues the context and raises ProcessRequest. Dispose sets the stop event, joins
 * the threads and then stops the listener. Start must run before any requests are served.
 */
using Http.Configuration;
using PrineMex.BL.HTTP.Configuration;
using PrineMex.IBL;
using PrineMex.Utilities;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Threading;
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Threading;

namespace PrineMex.BL.HTTP
{
    public class HttpsServer : IDisposable
    {
        /// <summary>
        /// Not readonly because the fallback path in Start swaps in a fresh listener.
        /// </summary>
        private HttpListener _httpListener;
        private readonly Thread _asyncListenerThreadHandle;
        private readonly IScanConfig _scanConfig;
        private readonly int _listenPort;

        private readonly ConcurrentQueue<HttpListenerContext> _requestQueue;
        private readonly ManualResetEvent _stopEvent;
        /// <summary>
        /// Holds maxThreads slots, which Start fills. If Start never reached the worker loop the
        /// slots stay null, and Dispose skips them.
        /// </summary>
        private readonly Thread[] _workerThreads;
        /// <summary>
        /// Starts at zero, so workers block until a request arrives. The count matches the number
        /// of contexts enqueued and not yet claimed.
        /// </summary>
        private readonly Semaphore _workersSemaphore;

        /// <summary>
        /// True whenever the listener ended up bound to plain HTTP, either because the
        /// configuration asked for it or because HTTPS setup failed.
        /// </summary>
        public bool IsFallback;
        // Number of workers handling a request
        private int _workersBusy;

        /// <summary>
        /// The defaults are port 9524 and 255 workers. Every worker thread is created and started
        /// in Start, even while idle.
        /// </summary>
        public HttpsServer(IScanConfig scanConfig, int listenPort = 9524, int maxThreads = 255)
        {
            _workerThreads = new Thread[maxThreads];

            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _listenPort = listenPort;
            _requestQueue = new ConcurrentQueue<HttpListenerContext>();
            _stopEvent = new ManualResetEvent(false);
            _workersSemaphore = new Semaphore(0, int.MaxValue);
            _httpListener = new HttpListener();
            _asyncListenerThreadHandle = new Thread(AsyncListener) { IsBackground = true };
        }

        /// <summary>
        /// Setting the stop event first lets the listener loop and idle workers leave their
        /// WaitAny. A worker in the middle of ProcessRequest finishes that request before it checks
        /// again.
        /// </summary>
        public void Dispose()
        {
            // Signal workers to stop
            _stopEvent.Set();

            // Wait for threads to stop
            if ((_asyncListenerThreadHandle.ThreadState & ThreadState.Unstarted) == 0)
            {
                // Thread.Join throws on a thread that was never started. The state check skips the
                // join when Start returned early or was never called.
                _asyncListenerThreadHandle.Join();
            }
            foreach (Thread worker in _workerThreads)
            {
                if (worker != null)
                {
                    worker.Join();
                }
            }

            // Cleanup HTTP listener
            _httpListener.Stop();
        }

        /// <summary>
        /// Handlers run concurrently on up to maxThreads worker threads. Each invocation is wrapped
        /// in a try/catch that logs exceptions.
        /// </summary>
        public event Action<HttpListenerContext> ProcessRequest;

        public void Start()
        {
            try
            {
                // The HTTP path removes existing HTTP and HTTPS reservations for this port first,
                // so the new binding does not clash with a stale one.
                if (_scanConfig.EnableServicePortOnHttp)
                {
                    Logging.Info("Registering URL " + _listenPort);

                    // delete old reservations
                    foreach (UrlReservation reservation in UrlReservation.GetAll())
                    {
                        if (reservation.Url.ToLower() == "http://+:" + _listenPort + "/" || reservation.Url.ToLower() == "https://+:" + _listenPort + "/")
                        {
                            UrlReservation.Delete(reservation);
                        }
                    }

                    _httpListener.Prefixes.Add(string.Format("http://+:{0}/", _listenPort));
                    _httpListener.Start();
                    IsFallback = true;
                }
                else if (Utils.GetWindowsVersion(Environment.OSVersion.Version.Major + "." + Environment.OSVersion.Version.Minor) > WindowsVersion.WindowsXP)
                {
                    CertificateManager.AddUrlAcl(_scanConfig, _listenPort);

                    _httpListener.Prefixes.Add(string.Format("https://+:{0}/", _listenPort));
                    _httpListener.Start();
                }
                else if (_scanConfig.ScanServerIsVistaOrLater)
                {
                    // These throws do not leave Start. The catch below turns them into the
                    // plain-HTTP fallback.
                    throw new Exception("HTTPS-->RegisterForURL need be accessed as ADMIN to be able to Listen to port 443. Only the domain administrator account can be used to elevate permissions.");
                }
                else
                {
                    throw new Exception("HTTPS-->Do Not use HTTPS in non VISTA O.S.");
                }
            }
            catch (Exception e)
            {
                // Logs the first failure and then retries as plain HTTP. If the retry also fails,
                // Start returns before any thread starts, so no requests are ever dequeued.
                Logging.Info(e, "HTTPS-->Registering of URL " + _listenPort + ".");

                // delete old reservations
                try
                {
                    foreach (UrlReservation reservation in UrlReservation.GetAll())
                    {
                        if (reservation.Url.ToLower() == "http://+:" + _listenPort + "/" || reservation.Url.ToLower() == "https://+:" + _listenPort + "/")
                        {
                            UrlReservation.Delete(reservation);
                        }
                    }

                    // A fresh listener is used because the failed one may already hold an HTTPS
                    // prefix or be in a started or faulted state.
                    _httpListener = new HttpListener();

                    _httpListener.Prefixes.Add(string.Format("http://+:{0}/", _listenPort));
                    _httpListener.Start();
                    IsFallback = true;
                }
                catch (Exception exc)
                {
                    Logging.Info(exc, "HTTPS-->Registering of URL " + _listenPort + ".");
                    // Returns early, so no threads are started. Dispose still works because of its
                    // unstarted and null checks.
                    return;
                }
            }

            // Start listener handle
            _asyncListenerThreadHandle.Start();

            // Start worker threads
            for (int i = 0; i < _workerThreads.Length; i++)
            {
                // Every slot gets a background thread, so pending workers do not keep the process
                // alive.
                _workerThreads[i] = new Thread(Worker)
                {
                    IsBackground = true
                };

                _workerThreads[i].Start();
            }
        }

        /// <summary>
        /// Runs on its own thread. It keeps exactly one BeginGetContext outstanding and waits for
        /// either the stop event or that call to complete.
        /// </summary>
        private void AsyncListener()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Makes exceptions in this thread visible.
            new ThreadExceptionHandler();

            while (_httpListener.IsListening)
            {
                IAsyncResult context = _httpListener.BeginGetContext(AsyncCallback, null);

                // Index 0 is the stop event, so signalling it ends the loop even while a receive
                // is still pending.
                if (WaitHandle.WaitAny(new WaitHandle[] { _stopEvent, context.AsyncWaitHandle }) == 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Runs on an I/O thread. Enqueueing before Release ensures a woken worker finds an item.
        /// EndGetContext throws once the listener is stopped, and the catch swallows that.
        /// </summary>
        private void AsyncCallback(IAsyncResult ar)
        {
            try
            {
                _requestQueue.Enqueue(_httpListener.EndGetContext(ar));
                _workersSemaphore.Release();
            }
            catch
            {
                // Listening has stopped:
            }
        }

        private void Worker()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            // Makes exceptions in this thread visible.
            new ThreadExceptionHandler();

            // The semaphore is at index 0. WaitAny returns the lowest signalled index, so after
            // stop is set workers keep draining queued requests until the count reaches zero, and
            // only then exit.
            WaitHandle[] waitHandles = new WaitHandle[] { _workersSemaphore, _stopEvent };

            while (WaitHandle.WaitAny(waitHandles) == 0)
            {
                // Counts this worker as busy while it dequeues and handles a request. The
                // decrement also runs if TryDequeue finds nothing.
                Interlocked.Increment(ref _workersBusy);

                HttpListenerContext context;
                if (_requestQueue.TryDequeue(out context))
                {
                    try
                    {
                        ProcessRequest(context);
                    }
                    catch (Exception e)
                    {
                        Logging.Info(e, "HTTPS-->An exception happened at a callback in the HttpsServer");
                    }
                }

                Interlocked.Decrement(ref _workersBusy);
            }
        }

        public int GetWorkerCount()
        {
            // Returns a plain read of the Interlocked-updated counter, so it is a momentary
            // snapshot.
            return _workersBusy;
        }

        public int GetQueueCount()
        {
            // Counts contexts that have been received but not yet claimed by a worker.
            return _requestQueue.Count;
        }
    }
}
