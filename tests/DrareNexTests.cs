using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DrareNex.Properties;
using Microsoft.Win32;
using Xunit;

namespace DrareNex.Tests
{
    public class DrareNexTests
    {
        const string Number = "+7 (495) 123-45-67";

        [DllImport("user32.dll")]
        static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);

        public DrareNexTests()
        {
            Logger.FileName = Path.GetTempFileName();
            Settings.Default.Port = 4071;
            Settings.Default.Login = "operator";
            Settings.Default.Password = Utils.EncodePassword("пароль");
            Settings.Default.UseClient = true;
        }

        static HttpListenerRequest Serve(Action call)
        {
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + Settings.Default.Port + "/");
                listener.Start();
                Task<HttpListenerRequest> task = listener.GetContextAsync().ContinueWith(t =>
                {
                    t.Result.Response.Close();
                    return t.Result.Request;
                });
                call();
                for (int i = 0; i < 40 && !task.IsCompleted; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                return task.Status == TaskStatus.RanToCompletion ? task.Result : null;
            }
        }

        [Fact]
        public void ServerModeRunsScenarioOrLogsError()
        {
            Settings.Default.UseClient = false;
            Settings.Default.Server = "127.0.0.1";
            Settings.Default.Scenario = "call";
            Settings.Default.Inner = "101";

            HttpListenerRequest request = Serve(delegate { new LanvariaCaller().CallNumber(Number); });

            Assert.Equal("/execsvcscript", request.Url.AbsolutePath);
            Assert.Equal("call", request.QueryString["name"]);
            Assert.Equal(Number, request.QueryString["startparam1"]);
            Assert.Equal("operator", request.QueryString["startparam2"]);
            Assert.Equal("101", request.QueryString["startparam3"]);
            Serve(delegate { new LanvariaCaller().CallNumber(Number); });
            Assert.NotNull(Serve(delegate { new LanvariaCaller().CallNumber(Number); }));

            Settings.Default.Scenario = "";
            Assert.Null(Serve(delegate { new LanvariaCaller().CallNumber(Number); }));
            Assert.Contains("Error: ", File.ReadAllText(Logger.FileName));
        }

        [Fact]
        public void SettingsDialogSavesFieldsAndRegistersCallto()
        {
            using (HotKeyFrm form = new HotKeyFrm())
            {
                form.Show();
                Control hotKey = form.Controls["tbHotKey"];
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(hotKey, new object[] { new KeyEventArgs(Keys.F12 | Keys.Control | Keys.Shift) });
                form.Controls["tbLogin"].Text = "agent";
                form.Controls["tbPassword"].Text = "секрет";
                ((CheckBox)form.Controls["cbCalltoTel"]).Checked = true;
                ((Button)form.Controls["btnOk"]).PerformClick();

                Assert.Equal("CONTROL + SHIFT + F12", hotKey.Text);
                Assert.Equal((uint)(Modifiers.CONTROL | Modifiers.SHIFT), Settings.Default.Mod);
                Assert.Equal((uint)Keys.F12, Settings.Default.Key);
                Assert.Equal("agent", Settings.Default.Login);
                Assert.Equal(Utils.EncodePassword("секрет"), Settings.Default.Password);
                Assert.Contains(Application.ExecutablePath, (string)Registry.GetValue(@"HKEY_CLASSES_ROOT\callto\shell\open\command", "", ""));
            }
        }

        [Fact]
        public void HotKeyCallsNumberOnClipboard()
        {
            using (HotKeyFrm form = new HotKeyFrm())
            {
                form.HotKeyId = 50;
                HotKeys.Register(form, form.HotKeyId, Modifiers.CONTROL, Keys.F11);
                Clipboard.SetText(Number);

                HttpListenerRequest request = Serve(delegate
                {
                    keybd_event((byte)Keys.ControlKey, 0, 0, 0);
                    keybd_event((byte)Keys.F11, 0, 0, 0);
                    keybd_event((byte)Keys.F11, 0, 2, 0);
                    keybd_event((byte)Keys.ControlKey, 0, 2, 0);
                });

                Assert.Equal(Number, request.QueryString["number"]);
            }
        }

        [Fact]
        public void CalltoNumberReachesRunningCopy()
        {
            using (HotKeyFrm form = new HotKeyFrm())
            {
                form.HotKeyId = 50;
                HotKeys.Register(form, form.HotKeyId, Modifiers.NONE, Keys.None);
                MessageHelper mh = new MessageHelper();

                HttpListenerRequest request = Serve(delegate { mh.SendWindowsStringMessage(mh.GetWindowId(null, "Настройки DrareNex v1.1"), 0, Number); });

                Assert.Equal("/callto", request.Url.AbsolutePath);
                Assert.Equal(Number, request.QueryString["number"]);
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("operator:пароль")), request.Headers["Authorization"]);
            }
        }
    }
}
