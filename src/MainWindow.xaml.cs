/*
 * Draws an analog clock: a 10 ms DispatcherTimer reads the current time, turns it into
 * milliseconds into the minute, the hour and the 12-hour half-day, and rotates the second, minute
 * and hour hand elements while a label shows the date and time. A tray icon offers an about box
 * and a confirmed exit, which disposes the icon and then shuts the application down. Pressing the
 * label drags the window through a system move command. Ticks that fall 1.210 to 1.219 seconds
 * past a minute also force garbage collection and trim the working set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms;
using MenuItem = System.Windows.Forms.MenuItem;
using ContextMenu = System.Windows.Forms.ContextMenu;

namespace ShiZhong
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MOVE = 0xF010;
        public const int HTCAPTION = 0x0002;
        private NotifyIcon notifyicon;
        private long s;
        private long m;
        private long h;
        private RotateTransform srt;
        private RotateTransform frt;
        private RotateTransform mrt;

        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, IntPtr minSize, IntPtr maxSize);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);



        public MainWindow()
        {
            InitializeComponent();
            
            notifyicon = new NotifyIcon();
            notifyicon.Icon = Properties.Resources._11;
            notifyicon.Visible = true;
            MenuItem about = new MenuItem("关于...");
            about.Click+=new EventHandler(about_Click);
            MenuItem exit = new MenuItem("退出");
            exit.Click+=new EventHandler(exit_Click);
            MenuItem[] menu = new MenuItem[] { about, exit };
            notifyicon.ContextMenu = new ContextMenu(menu);



            DispatcherTimer tm = new DispatcherTimer();
            tm.Tick += new EventHandler(tm_Tick);
            tm.Interval = TimeSpan.FromMilliseconds(10);
            tm.Start();

        }

        private void about_Click(object sender, EventArgs e)
        {
            System.Windows.MessageBox.Show("      感谢您的使用！！\r\n            ——制作者：示例作者", "关于");
        }

        private void exit_Click(object sender, EventArgs e)
        {
            if (System.Windows.MessageBox.Show("确定要关闭吗?", "退出", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
            {
                              
                // Disposing before shutdown removes the icon from the notification area so it does
                // not linger after the process ends.
                notifyicon.Dispose();
             System.Windows.Application.Current.Shutdown();
            }
        }




        private void tm_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            lable1.Content = now.ToShortDateString()+"\r\n"+now.ToShortTimeString();
            // Milliseconds into the minute, 0 to 59999; at 0.006 degrees per millisecond, 60000 ms
            // gives 360 degrees, and 30.5 s gives 30500 * 0.006 = 183 degrees.
            s = now.Second * 1000 + now.Millisecond;
            miaozhen(s);

            m = now.Minute * 60 * 1000 + s;
            fenzhen(m);

            // Hours 13 to 23 map to 1 to 11, while 0 and 12 stay, so 12 o'clock turns 43,200,000
            // ms, which is 360 degrees and looks the same as 0.
            h = ((now.Hour > 12) ? now.Hour - 12 : now.Hour) * 3600 * 1000 + m;
            shizhen(h);

            if (now.Second == 1)
            {
                // Integer division keeps the milliseconds 210 to 219, a window as wide as the
                // timer interval.
                if (now.Millisecond / 10 == 21)
                {
                    ClearMemory();
                }
            }
        }

        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                // Passing -1 for both sizes asks Windows to trim as much of the working set as it
                // can.
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, (IntPtr)(-1), (IntPtr)(-1));
            }


        }

        private void shizhen(long hs)
        {

            // hs / 3600 * 0.030 is one degree per 120,000 ms; 3:00 gives 10,800,000 ms, which is
            // 90 degrees.
            srt = new RotateTransform(hs / 3600.0 * 0.030);
            ShiZhen.RenderTransform = srt;
        }
        private void fenzhen(long fs)
        {
            // fs / 60 * 0.006 is 0.0001 degrees per millisecond; 15 minutes gives 900,000 ms,
            // which is 90 degrees.
            frt = new RotateTransform(fs / 60.0 * 0.006);
            FenZhen.RenderTransform = frt;
        }
        private void miaozhen(long ms)
        {
            mrt = new RotateTransform(ms * 0.006);
            MiaoZhen.RenderTransform = mrt;
        }

        private void lable1_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ReleaseCapture();
            // Releasing capture first lets the system take the mouse, and SC_MOVE + HTCAPTION
            // makes the press act as a title-bar drag, so the window follows the pointer.
            SendMessage(((HwndSource)PresentationSource.FromVisual(this)).Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
        }
    }
}
