using System.Collections;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SolvaFenSrvc
{
    /// <summary>
    /// RunInstaller(true) lets the installer tools find this class by reflection and run the
    /// installers it adds.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller1;
        private ServiceInstaller serviceInstaller1;

        public ProjectInstaller()
            : base()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Any exception after install is swallowed, so it cannot make the installation roll back.
        /// </summary>
        protected override void OnAfterInstall(IDictionary savedState)
        {
            try
            {
                base.OnAfterInstall(savedState);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs once every installer has committed. Starting the service and launching SolvaFen.exe
        /// are in separate try blocks, so a service that fails to start still lets the program
        /// launch.
        /// </summary>
        protected override void OnCommitted(IDictionary savedState)
        {
            try
            {
                base.OnCommitted(savedState);
                using (System.ServiceProcess.ServiceController sc = new System.ServiceProcess.ServiceController(this.serviceInstaller1.ServiceName))
                {
                    sc.Start();
                }
            }
            catch
            {
            }

            try
            {
                // The launched process inherits this current directory, so it starts in the
                // install folder.
                System.IO.Directory.SetCurrentDirectory(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location));
                System.Diagnostics.Process.Start(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\SolvaFen.exe");
            }
            catch
            {
            }

        }

        /// <summary>
        /// Every process named SolvaFen is killed before files are installed; failures to enumerate
        /// or kill are ignored so the install goes on.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);

            //まず、プロセスのインスタンスを取得

            try
            {
            System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcesses();

            //プロセスの数だけ検索をかける
            foreach (System.Diagnostics.Process p in ps)
            {
                //プロセスのファイル名
                if (p.ProcessName == "SolvaFen.exe" || p.ProcessName == "SolvaFen")
                {
                    p.Kill();
                }
            }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Kills copies still running after uninstall; any failure, including from the base call,
        /// is ignored.
        /// </summary>
        protected override void OnAfterUninstall(IDictionary savedState)
        {
            try
            {
                base.OnAfterUninstall(savedState);
                //まず、プロセスのインスタンスを取得
                System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcesses();

                //プロセスの数だけ検索をかける
                foreach (System.Diagnostics.Process p in ps)
                {
                    //プロセスのファイル名
                    if (p.ProcessName == "SolvaFen.exe" || p.ProcessName == "SolvaFen")
                    {
                        p.Kill();
                    }
                }
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The service runs as LocalSystem and starts automatically; the raw socket with ReceiveAll
        /// opened in startSniff needs administrator rights.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller1
            // 
            this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.serviceProcessInstaller1.Password = null;
            this.serviceProcessInstaller1.Username = null;
            // 
            // serviceInstaller1
            // 
            this.serviceInstaller1.ServiceName = "SolvaFenSrvc";
            this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller1,
            this.serviceInstaller1});

        }

    }
}
