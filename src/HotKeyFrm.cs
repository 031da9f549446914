using System;
using System.Windows.Forms;
using DrareNex.Properties;

namespace DrareNex
{
    public partial class HotKeyFrm : Form
    {
        private const int WM_HOTKEY = 0x0312;

        public int HotKeyId;
        public uint Mod = Settings.Default.Mod;
        public uint Key = Settings.Default.Key;

        public HotKeyFrm()
        {
            InitializeComponent();
            Settings s = Settings.Default;
            tbHotKey.Text = HotKeyText();
            tbLogin.Text = s.Login;
            tbPassword.Text = Utils.DecodePassword(s.Password);
            tbServer.Text = s.Server;
            nudPort.Value = s.Port;
            tbScenario.Text = s.Scenario;
            tbInner.Text = s.Inner;
            cbUseClient.Checked = s.UseClient;
            cbCalltoTel.Checked = s.CalltoTel;
        }

        public string keyStr
        {
            get { return ((Keys)Key).ToString(); }
        }

        public string modStr
        {
            get { return Mod == 0 ? "" : ((Modifiers)Mod).ToString().Replace(", ", " + "); }
        }

        public bool IsClosed
        {
            get { return !Visible; }
        }

        private string HotKeyText()
        {
            return modStr == "" ? keyStr : modStr + " + " + keyStr;
        }

        private void tbHotKey_KeyDown(object sender, KeyEventArgs e)
        {
            Mod = (uint)((e.Alt ? Modifiers.ALT : 0) | (e.Control ? Modifiers.CONTROL : 0) | (e.Shift ? Modifiers.SHIFT : 0));
            Key = (uint)e.KeyCode;
            tbHotKey.Text = HotKeyText();
            e.SuppressKeyPress = true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Settings s = Settings.Default;
            s.Mod = Mod;
            s.Key = Key;
            s.Login = tbLogin.Text;
            s.Password = Utils.EncodePassword(tbPassword.Text);
            s.Server = tbServer.Text;
            s.Port = (short)nudPort.Value;
            s.Scenario = tbScenario.Text;
            s.Inner = tbInner.Text;
            s.UseClient = cbUseClient.Checked;
            s.CalltoTel = cbCalltoTel.Checked;
            s.Save();
            foreach (string protocol in new string[] { "callto", "tel" })
            {
                if (s.CalltoTel)
                {
                    Utils.RegisterProtocol(protocol, Application.ExecutablePath);
                }
                else
                {
                    Utils.UnregisterProtocol(protocol, Application.ExecutablePath);
                }
            }
            Close();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY && (int)m.WParam == HotKeyId)
            {
                new LanvariaCaller().CallSelectedNumber();
            }
            else if (m.Msg == MessageHelper.WM_COPYDATA)
            {
                COPYDATASTRUCT cds = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                new LanvariaCaller().CallNumber(cds.lpData);
            }
            base.WndProc(ref m);
        }
    }
}
