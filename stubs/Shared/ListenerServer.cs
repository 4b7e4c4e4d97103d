// Part of the HTTP stand-ins in stubs/ (KIAS, Taxcom, Bank of Russia cabinet, CryptoPro Archive): the HttpListener
// loop they share on this machine's addresses; each stand-in answers its own requests in Serve.
using System;
using System.Net;
using System.Threading;

namespace StandIns
{
    public abstract class ListenerServer : IDisposable
    {
        protected readonly HttpListener listener = new HttpListener();

        protected ListenerServer(int port, params string[] hosts)
        {
            foreach (var host in hosts.Length == 0 ? new[] { "127.0.0.1", "localhost" } : hosts)
                listener.Prefixes.Add(string.Format("http://{0}:{1}/", host, port));
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
                }
            }) { IsBackground = true }.Start();
        }

        protected abstract void Serve(HttpListenerContext ctx);

        public void Dispose()
        {
            if (listener.IsListening) listener.Stop();
            listener.Close();
        }
    }
}
