using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using SolvaFen;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SolvaFen.Tests
{
    /// <summary>
    /// Both programs keep their files in CommonApplicationData\SolvaFen (MONO_IOMAP=all), so the tests
    /// run one at a time, with the service stopped, and every web request goes to stubs/servers.py.
    /// </summary>
    static class TestEnv
    {
        public const string Secret = "SHARED_SECRET_PLACEHOLDER";

        public static readonly string Folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\";

        static readonly List<Process> stubs = new List<Process>();

        static TestEnv()
        {
            Directory.CreateDirectory(Folder);
            // No flags from the version check: a message box would hold the widget's thread.
            WebRequest.DefaultWebProxy = StartStub("0.0.0.0", "0.0.0.0", Secret).Proxy;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stubs.ForEach(stub => stub.Kill());
        }

        /// <summary>Makes sure the static constructor has run: data folder, stand-in and proxy.</summary>
        public static void Init()
        {
        }

        public sealed class Stub
        {
            public Process Process;
            public WebProxy Proxy;
        }

        public static Stub StartStub(string latest, string minimum, string secret)
        {
            Process process = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --latest {1} --minimum {2} --secret {3}",
                Path.Combine(Path.GetDirectoryName(typeof(TestEnv).Assembly.Location), "servers.py"), latest, minimum, secret))
            { UseShellExecute = false, RedirectStandardOutput = true });
            stubs.Add(process);
            return new Stub { Process = process, Proxy = new WebProxy("127.0.0.1", int.Parse(process.StandardOutput.ReadLine())) };
        }

        /// <summary>Starts the widget as Program.Main does, on the given tbconf.txt (null: a first run) and dump.txt.</summary>
        public static Form4 NewWidget(string conf, string dump)
        {
            Init();
            WriteOrDelete("tbconf.txt", conf);
            WriteOrDelete("dump.txt", dump);
            return new Form4();
        }

        public static void WriteOrDelete(string file, string text)
        {
            File.Delete(Folder + file);
            if (text != null)
            {
                File.WriteAllText(Folder + file, text);
            }
        }

        public static string Read(string file)
        {
            return File.ReadAllText(Folder + file);
        }

        public static void ShowAndWait(Form form)
        {
            form.Show();
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < 1000)
            {
                Application.DoEvents();
            }
        }

        public static T Get<T>(object target, string name)
        {
            return (T)Field(target, name).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] arguments)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, arguments);
        }

        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        static FieldInfo Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }
    }
}
