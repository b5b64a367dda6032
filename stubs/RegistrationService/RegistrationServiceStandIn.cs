// Stands in for the product registration service (a web service of the maker's sales system):
// an HTTP listener on 127.0.0.1 that takes registrations (POST <prefix>register, an XML
// <Registration> document) and keeps them in memory and as files, and serves the registration
// choice lists (GET <prefix>registration.xml). Anything else gets 404.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace RegistrationService
{
    /// <summary>
    /// The registration service on this machine.
    /// </summary>
    public sealed class RegistrationServiceStandIn : IDisposable
    {
        /// <summary>The choice lists served as registration XML.</summary>
        public const string RegistrationXml = "<Registration><Industries><I V=\"HC\" /><I V=\"LE\" /><I V=\"OT\" /></Industries></Registration>";

        private readonly HttpListener _listener = new HttpListener();
        private readonly List<string> _registrations = new List<string>();
        private readonly string _folder;
        private readonly Thread _thread;

        /// <summary>Starts the service on 127.0.0.1 at the port; registrations also go to the folder (may be null).</summary>
        public RegistrationServiceStandIn(int port, string folder)
        {
            _folder = folder;
            Url = "http://127.0.0.1:" + port + "/speechexec/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true, Name = "RegistrationService" };
            _thread.Start();
        }

        /// <summary>The address the worklist's setting must name.</summary>
        public string Url { get; private set; }

        /// <summary>The registrations received, in order.</summary>
        public IList<string> Registrations
        {
            get { lock (_registrations) { return _registrations.ToArray(); } }
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Handle(context);
            }
        }

        private void Handle(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            int status = 404;
            string answer = string.Empty;
            if (context.Request.HttpMethod == "POST" && path.EndsWith("/register"))
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                if (body.Contains("<Registration"))
                {
                    lock (_registrations)
                    {
                        _registrations.Add(body);
                        if (_folder != null)
                        {
                            Directory.CreateDirectory(_folder);
                            File.WriteAllText(Path.Combine(_folder, "registration" + _registrations.Count + ".xml"), body, Encoding.UTF8);
                        }
                    }
                    status = 200;
                    answer = "OK";
                }
                else
                {
                    status = 400;
                }
            }
            else if (context.Request.HttpMethod == "GET" && path.EndsWith("/registration.xml"))
            {
                status = 200;
                answer = RegistrationXml;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>Stops the service.</summary>
        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
