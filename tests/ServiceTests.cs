using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using static SolvaFen.Tests.TestEnv;
using Service = SolvaFenSrvc.SolvaFenSrvc;

namespace SolvaFen.Tests
{
    public class ServiceTests
    {
        const string MyIP = "192.0.2.9";

        static Service NewService()
        {
            Init();
            WriteOrDelete("tbconf.txt", "cid:\r\ntestdomain:127.0.0.1\r\n");
            Service service = new Service();
            Set(service, "myIP", MyIP);
            return service;
        }

        static byte[] Packet(string source, string destination)
        {
            byte[] packet = new byte[60];
            packet[0] = 0x45;
            IPAddress.Parse(source).GetAddressBytes().CopyTo(packet, 12);
            IPAddress.Parse(destination).GetAddressBytes().CopyTo(packet, 16);
            return packet;
        }

        [Fact]
        public void IPHeaderReadsTheAddressesOfAnIPv4Packet()
        {
            SolvaFenSrvc.IPHeader header = new SolvaFenSrvc.IPHeader(Packet("192.0.2.9", "198.51.100.7"), 60);
            Assert.Equal(IPAddress.Parse("192.0.2.9"), header.SourceAddress);
            Assert.Equal(IPAddress.Parse("198.51.100.7"), header.DestinationAddress);
        }

        [Fact]
        public void OnlyTrafficBetweenThisMachineAndTheInternetCounts()
        {
            Service service = NewService();
            Call(service, "ParseData", Packet(MyIP, "198.51.100.7"), 60);
            Call(service, "ParseData", Packet("198.51.100.7", MyIP), 40);
            Call(service, "ParseData", Packet("198.51.100.7", MyIP), 40);
            Assert.Equal(60.0, Get<double>(service, "thisSent"));
            Assert.Equal(80.0, Get<double>(service, "thisRecv"));
            foreach (string peer in new[] { "10.1.2.3", "172.16.0.5", "172.31.0.5", "192.168.1.1", "127.0.0.1" })
            {
                Call(service, "ParseData", Packet(MyIP, peer), 60);
                Call(service, "ParseData", Packet(peer, MyIP), 60);
            }
            Call(service, "ParseData", Packet("198.51.100.7", "203.0.113.5"), 60);
            Assert.Equal(60.0, Get<double>(service, "thisSent"));
            Assert.Equal(80.0, Get<double>(service, "thisRecv"));
        }

        [Fact]
        public void EachTickWritesTheDumpThatTheWidgetReads()
        {
            Service service = NewService();
            Set(service, "thisSent", 3048.0);
            Set(service, "thisRecv", 70536.0);
            Set(service, "lastSent", 1000.0);
            Set(service, "lastRecv", 5000.0);
            WriteOrDelete("dump.txt", null);
            Call(service, "OnTimer_Tick", null, null);
            string myIP = Get<string>(service, "myIP");
            Assert.Equal("2048,65536,3048,70536," + myIP + ",", Read("dump.txt"));
            Assert.Equal(3048.0, Get<double>(service, "lastSent"));

            using (Form4 form = new Form4())
            {
                Click(form, "timer1_Tick");
                Assert.Equal("DL: 512.0 Kbps", Get<System.Windows.Forms.Label>(form, "lblDownload").Text);
                Assert.Equal(70536, form.totalBytesReceived);
            }
        }

        [Fact]
        public void UploadAddsTheBytesSinceTheLastUploadAndARefusalKeepsThem()
        {
            Service service = NewService();
            Set(service, "cid", "c42");
            Set(service, "thisSent", 1000.0);
            Set(service, "thisRecv", 5000.0);
            Set(service, "postSeconds", 60);
            Call(service, "postData");
            Assert.Equal(1000.0, Get<double>(service, "postedSentBytes"));
            Assert.Equal(5000.0, Get<double>(service, "postedReceivedBytes"));
            Assert.Equal(0, Get<int>(service, "postSeconds"));

            Set(service, "thisSent", 1500.0);
            Stub stub = StartStub("0.0.0.0", "0.0.0.0", Secret);
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = stub.Proxy;
            try
            {
                Call(service, "postData");
                Assert.Equal("cid c42: sent 500, received 0", stub.Process.StandardOutput.ReadLine());
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }

            Set(service, "thisSent", 4000.0);
            Stub refusing = StartStub("0.0.0.0", "0.0.0.0", "another-secret");
            WebRequest.DefaultWebProxy = refusing.Proxy;
            try
            {
                Set(service, "postSeconds", 75);
                Call(service, "postData");
                Assert.Equal(1500.0, Get<double>(service, "postedSentBytes"));
                Assert.Equal(0, Get<int>(service, "postSeconds"));
                Assert.Equal(0, service.postStatus);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }

            // An empty answer, like a refusal, leaves the upload free to try again a minute later.
            TcpListener empty = new TcpListener(IPAddress.Loopback, 0);
            empty.Start();
            Task answer = Task.Run(() =>
            {
                using (TcpClient client = empty.AcceptTcpClient())
                {
                    client.GetStream().Read(new byte[4096], 0, 4096);
                    byte[] reply = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                    client.GetStream().Write(reply, 0, reply.Length);
                }
            });
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)empty.LocalEndpoint).Port);
            try
            {
                WriteOrDelete("tbconf.txt", "cid:c42\r\ntestdomain:127.0.0.1\r\n");
                Set(service, "postSeconds", 59);
                Call(service, "OnTimer_Tick", null, null);
                Get<Thread>(service, "th").Join();
                Assert.True(answer.Wait(5000));
                Assert.Equal(0, service.postStatus);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                empty.Stop();
            }
        }

        [Fact]
        public void TheOldSocketsLastReceiveDoesNotStopARestartedCapture()
        {
            Service service = NewService();
            Socket old = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            old.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            Set(service, "mainSocket", old);
            ManualResetEvent received = new ManualResetEvent(false);
            // As startSniff begins it, on the socket that the capture opened.
            old.BeginReceive(Get<byte[]>(service, "byteData"), 0, 8192, SocketFlags.None, result =>
            {
                Call(service, "OnReceive", result);
                received.Set();
            }, old);
            using (Socket restarted = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                Set(service, "mainSocket", restarted);
                Set(service, "bContinueCapturing", true);
                old.Close();
                Assert.True(received.WaitOne(5000));
                Assert.True(Get<bool>(service, "bContinueCapturing"));
            }
        }

        [Fact]
        public void SuspendPausesTheTimerAndStopIsWrittenToTheRegistry()
        {
            Service service = NewService();
            System.Timers.Timer timer = Get<System.Timers.Timer>(service, "aTimer");
            timer.Enabled = true;
            Call(service, "OnPowerModeChanged", null, new Microsoft.Win32.PowerModeChangedEventArgs(Microsoft.Win32.PowerModes.Suspend));
            Assert.False(timer.Enabled);
            Call(service, "OnPowerModeChanged", null, new Microsoft.Win32.PowerModeChangedEventArgs(Microsoft.Win32.PowerModes.Resume));
            Assert.True(timer.Enabled);
            timer.Enabled = false;
            Call(service, "OnStop");
            Assert.Equal("stoped", service.readRegistry("tmp"));
        }

        [Fact]
        public void TheInstallerEndsARunningClientBeforeInstalling()
        {
            string client = Path.Combine(Path.GetTempPath(), "SolvaFen");
            File.Copy("/bin/sleep", client, true);
            Process running = Process.Start(client, "60");
            try
            {
                Call(new SolvaFenSrvc.ProjectInstaller(), "OnBeforeInstall", new Hashtable());
                Assert.True(running.WaitForExit(5000));
            }
            finally
            {
                if (!running.HasExited)
                {
                    running.Kill();
                }
            }
        }
    }
}
