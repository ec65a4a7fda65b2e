using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Security;
using System.Timers;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime;

namespace SolvaFenSrvc
{
    public partial class SolvaFenSrvc : ServiceBase
    {
        private Socket mainSocket;                          //The socket which captures all incoming packets
        /// <summary>
        /// Receive buffer handed to BeginReceive; OnReceive parses it and then gives a fresh array
        /// to the next receive.
        /// </summary>
        private byte[] byteData = new byte[8192];
        /// <summary>
        /// Replaced by FetchIP in startSniff before the first bind; ParseData compares packet
        /// addresses with this string.
        /// </summary>
        private string myIP = "192.168.1.78";
        /// <summary>
        /// thisSent and thisRecv are running byte totals since capture began, added to from the
        /// receive callback; lastSent and lastRecv keep the totals from the previous tick so their
        /// difference is bytes per tick.
        /// </summary>
        private double lastSent = 0;
        private double thisSent = 0;
        private double lastRecv = 0;
        private double thisRecv = 0;
        public string appVersion = "0.0.0.0";
        private Hashtable hashTable = new Hashtable();
        private bool bContinueCapturing = false;
        public double currentClientVersion = 1.2;
        private System.Timers.Timer aTimer;
        private int newTicks = 0;      
        public double newClientVersion = 0;
        public double lastTimeStamp = 0;
        public string reg_unit = "";
        private Hashtable htni_old;
        private Hashtable htni_new;
        private double convertBytes = 1;
        private double convertMB = 1;           
        private NetworkInterface[] nicArr;
        private NetworkInterface currentNI;
        private double maxGraphValue = 1;
        private double maxGraphValueUp = 1;
        private double currentValue = 1;
        private double currentValueUp = 1;
        private int starter = 0;
        private double[] graph60 = new double[120];
        private double[] graph60Up = new double[120];
        private double totalBytesSent = 0;
        private double totalBytesReceived = 0;
        private double totalBytesSent2 = 0;
        private double totalBytesReceived2 = 0;
        private string currentNetworkAdapter = "";
        private bool isResized = true;
        private bool forceClose = false;
        private int uploadHeight;
        private double tmpDownMax = 0;
        private double tmpUpMax = 0;
        private double bytesReceivedSpeed = 0;
        private double bytesSentSpeed = 0;
        private NetworkInterface nic;
        private IPv4InterfaceStatistics interfaceStats;
        private float xGap = 0;
        private float peace = 0;
        private float peaceUp = 0;
        private int i;                     
        private double totalBytesReceivedSoFar = 0;
        private double totalBytesSentSoFar = 0;
        private System.Threading.Thread th;
        private System.Threading.Thread th2;
        public RegistryKey registryKey;
        public string cid = "";
        public int postStatus = 0;
        /// <summary>
        /// Totals already accepted by the server, so each post sends only the bytes counted since.
        /// </summary>
        private double postedSentBytes = 0;
        private double postedReceivedBytes = 0;
        /// <summary>
        /// Minutes between posts; postSeconds counts one-second ticks towards postDelay * 60.
        /// </summary>
        private int postDelay = 1;
        private int postSeconds = 0;
        private string[] lastPosition;
        /// <summary>
        /// Starts at 60 so the first tick reads the version of SolvaFen.exe at once.
        /// </summary>
        private int versionCheckCount = 60;

        /// <summary>
        /// The data folder is created before loadHashtable reads tbconf.txt from it. The timer is
        /// only created here; startProg enables it from OnStart.
        /// </summary>
        public SolvaFenSrvc()
        {
            InitializeComponent();

            if (!EventLog.SourceExists("CalsaVexLogSourse"))
                EventLog.CreateEventSource("CalsaVexLogSourse", "CalsaVexLog");

            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen"))
            {
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen");
            }

            loadHashtable();

            String applicationPath = System.Reflection.Assembly.GetEntryAssembly().Location;
            
            // Major version above 5 is where the HNetCfg.FwPolicy2 object is used; any failure is
            // ignored so the service still starts.
            if (System.Environment.OSVersion.Version.Major > 5)
            {
                try
                {
                    this.AuthorizeProgram2("SolvaFen", applicationPath);
                }
                catch (Exception)
                {
                }
            }            

            startSniff();

            cid = readEntry("cid");

            aTimer = new System.Timers.Timer(1000);
            aTimer.Elapsed += new ElapsedEventHandler(OnTimer_Tick);            
            Microsoft.Win32.SystemEvents.PowerModeChanged +=new PowerModeChangedEventHandler(OnPowerModeChanged);
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkAddressChanged);
        }

        /// <summary>
        /// Adds one allow rule for the program at path on all interface types. It returns true
        /// whenever it returns; failures come out as exceptions from the COM calls.
        /// </summary>
        public bool AuthorizeProgram2(string title, string path)
        {
            // Create an instance of the firewall settings object.
            Type type = Type.GetTypeFromProgID("HNetCfg.FWRule");
            NetFwTypeLib.INetFwRule firewallRule = (NetFwTypeLib.INetFwRule)Activator.CreateInstance(type);

            firewallRule.Action = NetFwTypeLib.NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
            firewallRule.Description = title + " Service";
            firewallRule.ApplicationName = path;
            firewallRule.Enabled = true;
            firewallRule.InterfaceTypes = "All";
            firewallRule.Name = title;

            Type policytype = Type.GetTypeFromProgID("HNetCfg.FwPolicy2"); 
            NetFwTypeLib.INetFwPolicy2 fwPolicy2 = (NetFwTypeLib.INetFwPolicy2)Activator.CreateInstance(policytype);
            fwPolicy2.Rules.Add(firewallRule);

            return true;
        }

        /// <summary>
        /// No ticks run while the machine is suspended; the timer is re-enabled on resume.
        /// </summary>
        private void OnPowerModeChanged(object sender, Microsoft.Win32.PowerModeChangedEventArgs e)
        {
            if (e.Mode == PowerModes.Suspend)
            {
                aTimer.Enabled = false;
            }
            else if (e.Mode == PowerModes.Resume)
            {
                aTimer.Enabled = true;
            }
            starter = 0;
        }

        public string GetDefaultIp()
        {
            try
            {
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                bool tmp = false;
                string tmp_ip = "";
                foreach (NetworkInterface item in interfaces)
                {
                    NetworkInterface adapter = item;
                    if (adapter.OperationalStatus == OperationalStatus.Up)
                    {
                        if (adapter.NetworkInterfaceType == NetworkInterfaceType.Ethernet || adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                        {
                            IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                            foreach (UnicastIPAddressInformation adrinfo in adapterProperties.UnicastAddresses)
                            {
                                if (adrinfo.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    tmp_ip = adrinfo.Address.ToString();
                                    tmp = true;
                                    break;
                                }
                            }
                            if (tmp) break;
                        }
                    }
                }
                return tmp_ip;
            }
            catch
            {
                return "0.0.0.0";
            }
        }

        private string FetchIP()
        {
            List<string> ipaddres = new List<string>();
            IPHostEntry iphostentry = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress hostaddres in iphostentry.AddressList)
            {
                if (hostaddres.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipaddres.Add(hostaddres.ToString());
                }
            }

            foreach (string ip in ipaddres)
            {
                using (System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping())
                {
                    string[] splitted = ip.Split('.');

                    if (!IsInternetTraffic(ip))
                    {
                        string tmp_ip = splitted[0] + "." + splitted[1] + "." + splitted[2] + ".1";
                        // Ping.Send blocks, with its default timeout of five seconds, for each
                        // address tried.
                        System.Net.NetworkInformation.PingReply reply = ping.Send(tmp_ip);
                        ping.Dispose();
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                        {
                            // A host whose own address ends in .1 is not chosen by this test,
                            // since the reply came from itself.
                            if (tmp_ip != ip)
                            {
                                return ip;
                            }
                        }
                    }
                }
            }

            try
            {
                return GetDefaultIp();
            }
            catch
            {
                return "0.0.0.0";
            }
        }

        /// <summary>
        /// The flag is set first; if creating, binding or ReceiveAll fails it is cleared, and the
        /// next tick tries again.
        /// </summary>
        private void startSniff()
        {
            bContinueCapturing = true;
            try
            {
                //For sniffing the socket to capture the packets has to be a raw socket, with the
                //address family being of type internetwork, and protocol being IP
                mainSocket = new Socket(AddressFamily.InterNetwork, SocketType.Raw, ProtocolType.IP);

                //Bind the socket to the selected IP address
                myIP = FetchIP();
                // ReceiveAll needs a socket bound to one local address. IPAddress.Parse throws on
                // "", which the catch turns into a retry.
                mainSocket.Bind(new IPEndPoint(IPAddress.Parse(myIP), 0));
                
                //Set the socket  options
                mainSocket.SetSocketOption(SocketOptionLevel.IP,            //Applies only to IP packets
                                           SocketOptionName.AcceptConnection,              //Set the include the header
                                           true);                           //option to true

                // The ReceiveAll input value is the 32-bit integer 1, in little-endian byte order.
                byte[] byTrue = new byte[4] { 1, 0, 0, 0 };
                byte[] byOut = new byte[4];

                //Socket.IOControl is analogous to the WSAIoctl method of Winsock 2
                mainSocket.IOControl(IOControlCode.ReceiveAll,              //Equivalent to SIO_RCVALL constant
                                                                            //of Winsock 2
                                     byTrue,
                                     byOut);
                
                
                //Start receiving the packets asynchronously
                mainSocket.BeginReceive(byteData, 0, byteData.Length, SocketFlags.None,
                    new AsyncCallback(OnReceive), mainSocket);
            }
            catch (Exception)
            {
                bContinueCapturing = false;
            }
         
        }

        /// <summary>
        /// Runs on an I/O thread, at the same time as OnTimer_Tick.
        /// </summary>
        private void OnReceive(IAsyncResult ar)
        {
            //The socket that this receive was begun on: a restart may have replaced mainSocket since
            Socket socket = (Socket)ar.AsyncState;
            try
            {
                int nReceived = socket.EndReceive(ar);

                //Analyze the bytes received...
                ParseData(byteData, nReceived);

                if (bContinueCapturing)
                {
                    byteData = new byte[8192];

                    //Another call to BeginReceive so that we continue to receive the incoming
                    //packets
                    socket.BeginReceive(byteData, 0, byteData.Length, SocketFlags.None,
                        new AsyncCallback(OnReceive), socket);
                }
            }
            catch (Exception)
            {
                // Only a failure on the current socket stops capture. A callback from a socket
                // that stopSniff closed during a restart throws here and must not clear the flag
                // that the new startSniff set.
                if (socket == mainSocket)
                    bContinueCapturing = false;
            }
        }

        /// <summary>
        /// Counts only packets between myIP and non-private addresses, as whole IP datagrams with
        /// their headers. Local-to-local traffic is not counted. The totals are also read by the
        /// timer thread, and nothing here locks them.
        /// </summary>
        private void ParseData(byte[] byteData, int nReceived)
        {
            //Since all protocol packets are encapsulated in the IP datagram
            //so we start by parsing the IP header and see what protocol data
            //is being carried by it
            IPHeader ipHeader = new IPHeader(byteData, nReceived);

            if (ipHeader.SourceAddress.ToString().Equals(myIP) && IsInternetTraffic(ipHeader.DestinationAddress.ToString()))
            {
                //Add bytes sent to the running total so far
                if (nReceived > 0)
                    thisSent += nReceived;
            }
            else if (ipHeader.DestinationAddress.ToString().Equals(myIP) && IsInternetTraffic(ipHeader.SourceAddress.ToString()))
            {
                if (nReceived > 0)
                    thisRecv += nReceived;
            }
        }

        private bool IsInternetTraffic(string ip)
        {
            if (ip.StartsWith("10.") || Regex.IsMatch(ip, @"^172\.(1[6-9]|2[0-9]|3[01])\.") || ip.StartsWith("127.") || ip.StartsWith("192.168.")) return false;
            
            return true;
        }

        /// <summary>
        /// Clearing the flag before Close stops the pending callback from re-arming; an exception
        /// from Close, including a null mainSocket, is ignored.
        /// </summary>
        private void stopSniff()
        {
            bContinueCapturing = false;
            try
            {
                mainSocket.Close();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Raised on a thread-pool thread whenever any local address changes.
        /// </summary>
        private void NetworkAddressChanged(object sender, EventArgs e)
        {
            starter = 0;

            try
            {
                this.InitializeNetworkInterface();
            }
            catch (Exception ex)
            {

            }
        }

        private void startProg()
        {
            // Seconds since 1970 by local time; it is only compared with later values taken the
            // same way.
            TimeSpan ts = (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0));
            lastTimeStamp = ts.TotalSeconds;

            newClientVersion = currentClientVersion;

            try
            {
                this.InitializeNetworkInterface();
            }
            catch (Exception ex)
            {

            }

            try
            {
                this.UpdateNetworkInterface();
            }
            catch (Exception ex)
            {

            }

            // Enabled last, so the first tick sees the interface state set above.
            aTimer.Enabled = true;
        }

        public string simpleGetRequest(string url)
        {
            System.Net.WebRequest request = System.Net.WebRequest.Create(url);
            // Timeout of 20 000 ms for the whole request.
            request.Timeout = 20000;
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            using (System.Net.WebResponse response = request.GetResponse())
            {
                Stream dataStream = response.GetResponseStream();
                StreamReader reader = new StreamReader(dataStream);
                string responseFromServer = reader.ReadToEnd();
                reader.Close();
                response.Close();

                return responseFromServer;
            }
        }

        /// <summary>
        /// The delete comes before the write so a shorter text leaves no old tail. Data is written
        /// as ASCII, so non-ASCII characters become '?'.
        /// </summary>
        private void saveTextFile(String file, String data)
        {
            try
            {
                File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\" + file);
            }
            catch
            {

            }

            try
            {
                FileStream fs = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\" + file, FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                Byte[] info = System.Text.Encoding.ASCII.GetBytes(data);
                fs.Write(info, 0, info.Length);
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A System.Timers.Timer tick on a thread-pool thread every second. A slow tick, for
        /// example during the pings in FetchIP, can overlap the next one.
        /// </summary>
        private void OnTimer_Tick(Object source, System.Timers.ElapsedEventArgs e)
        {            
            versionCheckCount++;
            // The counter goes back to 0 only when the version changes; a failure sets 50, so the
            // read is tried again 10 ticks later.
            if (versionCheckCount >= 60)
            {
                try
                {
                    FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location) + "\\SolvaFen.exe");
                    if (!appVersion.Equals(fileInfo.ProductVersion))
                    {
                        appVersion = fileInfo.ProductVersion;
                        versionCheckCount = 0;
                    }
                } catch { 
                    versionCheckCount = 50;
                }
            }

            string tmp = ""; 
            newTicks++;
            tmp += "a,";
            // The address is resolved again once newTicks reaches 20; newTicks goes back to 0 only
            // when the address has changed.
            if (newTicks >= 20)
            {
                try
                {
                    tmp += "b,";
                    tmp += "c,";
                    if (FetchIP() != this.myIP)
                    {
                        this.myIP = FetchIP();
                        newTicks = 0;
                        tmp += "d,";
                        stopSniff();
                        tmp += "e,";
                        startSniff();
                        tmp += "f,";
                    }
                }
                catch (Exception)
                {
                    bContinueCapturing = false;
                    tmp += "g,";
                }
            }
            tmp += "h,";
            // Capture restarts whenever startSniff or OnReceive has cleared the flag.
            if (!bContinueCapturing)
            {
                tmp += "i,";
                stopSniff();
                startSniff();
                tmp += "j,";
            }

            // Bytes in the last tick: thisSent 150000 with lastSent 120000 gives up = 30000.
            double up = this.thisSent - this.lastSent;
            double down = this.thisRecv - this.lastRecv;

            String strSent = up.ToString();
            String strRecv = down.ToString();
            this.lastSent = this.thisSent;
            this.lastRecv = this.thisRecv;

            String strThisSent = this.thisSent.ToString();
            string strThisRecv = this.thisRecv.ToString();

            // Line format is "up,down,totalSent,totalRecv,ip," with a trailing comma.
            String dump = strSent + "," + strRecv + "," + strThisSent + "," + strThisRecv + "," + this.myIP + ",";
            try
            {
                FileStream fs = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\dump.txt", FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                Byte[] info = System.Text.Encoding.ASCII.GetBytes(dump);
                fs.Write(info, 0, info.Length);
                // SetLength cuts off what is left of a longer earlier line. FileShare.Read lets
                // other processes read the file while it is open.
                fs.SetLength(info.Length);
                fs.Close();
            } catch {

            }

            // tbconf.txt is reloaded every tick, so a cid written by another process takes effect
            // within a second.
            loadHashtable();
            cid = readEntry("cid");
                         
            this.postSeconds++;
            // With postDelay 1, a post is due after 60 ticks. postStatus 1 blocks another thread
            // until postData sets it back to 0.
            if (this.postSeconds >= this.postDelay * 60 && this.postStatus == 0 && this.cid != "")
            {
                this.postStatus = 1;
                th = new System.Threading.Thread(this.postData);
                th.Start();
            }

            try
            {
                TimeSpan ts = (DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0));
                // A gap of 10 seconds or more between ticks, for example after resume, resets
                // starter.
                if (ts.TotalSeconds - lastTimeStamp >= 10)
                {
                    this.starter = 0;
                }

                this.UpdateNetworkInterface();
                lastTimeStamp = ts.TotalSeconds;
            }
            catch (Exception ex)
            {

            }                        
        }

        /// <summary>
        /// Runs on its own thread. A first request must answer "1 &lt;number&gt;", and the key for
        /// the second request is built from cid and that number. On success the posted totals
        /// advance; on a refusal postSeconds is set to postDelay * 60 - 60, so with postDelay 1 a
        /// whole minute passes before retrying. After an exception postSeconds stays at the
        /// threshold, so the next tick posts again.
        /// </summary>
        private void postData()
        {
            if (this.cid.Trim() == "")
            {
                this.postSeconds = 0;
                this.postStatus = 0;
                return;
            }
            try
            {
                // Totals are captured before the requests, so bytes counted meanwhile go into the
                // next post.
                this.totalBytesReceivedSoFar = this.thisRecv;
                this.totalBytesSentSoFar = this.thisSent;

                double postDataRecv = this.totalBytesReceivedSoFar - this.postedReceivedBytes;
                double postDataSent = this.totalBytesSentSoFar - this.postedSentBytes;

                String result = this.simpleGetRequest("http://usage-stats.example/clientlib/upr.php?d=" + this.cid + ":" + this.appVersion);
                String[] rv = Regex.Split(result, " ");

                if (rv[0] == "1")
                {
                    String key = this.cid + "SHARED_SECRET_PLACEHOLDER" + ((Convert.ToInt64(rv[1]) - 3912)).ToString();
                    key = md5(key);
                    string result3 = this.simpleGetRequest("http://usage-stats.example/clientlib/up.php?d=" + key + ":" + postDataSent + ":" + postDataRecv + ":" + appVersion);

                    if (result3 == "1")
                    {
                        this.postStatus = 0;
                        this.postSeconds = 0;

                        this.postedReceivedBytes += postDataRecv;
                        this.postedSentBytes += postDataSent;
                    }
                    else
                    {
                        this.postStatus = 0;
                        this.postSeconds = (this.postDelay * 60) - 60;
                    }
                }
                else
                {
                    this.postStatus = 0;
                    this.postSeconds = (this.postDelay * 60) - 60;
                }
            }
            catch (Exception ex)
            {
                this.postStatus = 0;
            }
        }

        /// <summary>
        /// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex characters.
        /// </summary>
        public static string md5(string input)
        {
            // Create a new instance of the MD5 object.
            System.Security.Cryptography.MD5 md5Hasher = System.Security.Cryptography.MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        protected override void OnStart(string[] args)
        {
            this.startProg();
        }

        protected override void OnStop()
        {
            // CurrentUser here is the hive of the service account, not that of a logged-on user.
            this.writeRegistry("tmp", "stoped");
        }

        /// <summary>
        /// Creating the UdpClient sends nothing; it only makes the OS pick the local address of the
        /// route to TestDomain, which is then matched against each interface. A testdomain entry in
        /// tbconf.txt replaces the default target. If no interface matches, currentNI and
        /// currentNetworkAdapter keep their previous values.
        /// </summary>
        private void InitializeNetworkInterface()
        {
            string TestDomain = readEntry("testdomain") != "" ? readEntry("testdomain") : "199.59.149.230";
            // Setup socket so we can find out the current IP
            UdpClient _us = new UdpClient(TestDomain, 1);

            IPAddress _current_IP = ((IPEndPoint)_us.Client.LocalEndPoint).Address;
            _us.Close();
            // Get all network interface
            this.nicArr = NetworkInterface.GetAllNetworkInterfaces();
            // Search for the right one
            for (int i = 0; i < this.nicArr.Length; i++)
            {
                Boolean _match = false;
                UnicastIPAddressInformationCollection __ipaddr = ((IPInterfaceProperties)nicArr[i].GetIPProperties()).UnicastAddresses;                
                foreach (UnicastIPAddressInformation _ipinfo in __ipaddr)
                {
                    // If the IP from the NIC match the current IP        
                    if (_current_IP.Equals(_ipinfo.Address))
                    {
                        this.currentNI = nicArr[i];
                        //Use this interface. it is the right one.
                        _match = true;
                        this.currentNetworkAdapter = nicArr[i].Description;
                        break;
                    }
                }
                // If the IP from the current NIC match the right IP,
                // we break so we will get the right NIC :)
                if (_match) break;
            }
        }

        private void UpdateNetworkInterface()
        {
        }

        /// <summary>
        /// Replaces the table with a new one; if the file cannot be read, the table stays empty.
        /// Lines are "key:value" split at every colon, so "a:b:c" stores b under a. Lines with a
        /// blank key are skipped.
        /// </summary>
        public void loadHashtable()
        {
            hashTable = new Hashtable();
            string tmp = "";
            try
            {
                tmp = File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\tbconf.txt");
            }
            catch (System.Exception ex)
            {
                return;
            }

            string[] ta = Regex.Split(tmp, "\r\n");

            foreach (string t in ta)
            {
                string[] pair = Regex.Split(t, ":");
                if (pair[0].Trim() == "")
                {
                    continue;
                }
                else
                {
                    hashTable[pair[0].Trim()] = pair[1].Trim();
                }
            }
        }

        /// <summary>
        /// The whole file is rewritten from the table; Hashtable order is unspecified, so line
        /// order may change.
        /// </summary>
        public void writeEntry(string key, string value)
        {
            string data = "";
            hashTable[key] = value;
            foreach (DictionaryEntry pair in hashTable)
            {
                data += pair.Key.ToString() + ":" + pair.Value.ToString() + "\r\n";
            }

            File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\tbconf.txt", data);
        }

        /// <summary>
        /// Returns "" for a missing key, since ToString on the null lookup throws and the exception
        /// is caught.
        /// </summary>
        public string readEntry(string key)
        {
            string v = "";
            try
            {
                v = hashTable[key].ToString();
            }
            catch (System.Exception ex)
            {

            }
            return v;
        }

        public void writeRegistry(string key, string value)
        {
            try
            {
                // CreateSubKey makes sure the key exists; it is then reopened writable for
                // SetValue. Any failure is ignored.
                registryKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("SOFTWARE\\SolvaFen");
                registryKey.Close();
                registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\SolvaFen", true);
                registryKey.SetValue(key, value);
                registryKey.Close();
            }
            catch (System.Exception ex)
            {
                return;
            }
        }

        /// <summary>
        /// Returns "" when the key or the value is missing.
        /// </summary>
        public string readRegistry(string key)
        {
            string v = "";
            try
            {
                registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\SolvaFen", true);
                v = registryKey.GetValue(key).ToString();
                registryKey.Close();
            }
            catch (System.Exception ex)
            {
                v = "";
            }
            return v;
        }

    }
}
