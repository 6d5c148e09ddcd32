// Stand-in for the LoPolis server (the real one cannot be had). Serves IMediator over .NET Remoting
// (HTTP, binary formatter) at LoPolis.Service.rem on port 9008 and Dokument2.rem on port 9009, keeps
// users, sessions and data in PostgreSQL, and serves the update zips over HTTP.
// Settings: --db, --port, --doc-port, --http-port, --files (folders, ':'-separated), --host (the name
// clients reach this machine by, put into references to returned objects), or the environment
// variables LOPOLIS_DB, LOPOLIS_PORT, LOPOLIS_DOC_PORT, LOPOLIS_HTTP_PORT, LOPOLIS_FILES, LOPOLIS_HOST.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace LoPolis.Stub.Server
{
    static class Log
    {
        public static void Write(string text)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
        }
    }

    static class Program
    {
        static string Setting(string[] args, string name, string fallback)
        {
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--" + name) return args[i + 1];
            string env = Environment.GetEnvironmentVariable("LOPOLIS_" + name.Replace('-', '_').ToUpperInvariant());
            return string.IsNullOrEmpty(env) ? fallback : env;
        }

        static int Main(string[] args)
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            Pg.ConnectionString = Setting(args, "db", "Host=127.0.0.1;Port=5433;Username=postgres;Database=lopolis");
            string host = Setting(args, "host", null);
            string defaultFiles = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "files"));
            string[] files = Setting(args, "files", defaultFiles).Split(new[] { Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);

            FileServer.Publish(files);
            FileServer.Start(int.Parse(Setting(args, "http-port", "80")));

            Listen(int.Parse(Setting(args, "port", "9008")), "LoPolis.Service.rem", host);
            Listen(int.Parse(Setting(args, "doc-port", "9009")), "Dokument2.rem", host);

            new ManualResetEvent(false).WaitOne();
            return 0;
        }

        /// <summary>HTTP channel with the binary formatter; TypeFilterLevel.Full lets DataTables and
        /// the returned IUporab objects through.</summary>
        static void Listen(int port, string uri, string host)
        {
            IDictionary props = new Hashtable();
            props["name"] = "http" + port;
            props["port"] = port;
            if (host != null) props["machineName"] = host;
            var formatter = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            ChannelServices.RegisterChannel(new HttpServerChannel(props, formatter), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(Mediator), uri, WellKnownObjectMode.Singleton);
            Log.Write("IMediator na http://*:" + port + "/" + uri);
        }
    }
}
