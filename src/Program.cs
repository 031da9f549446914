/*
 * Runs a single-instance tray application that registers a global hotkey for calling and shows a
 * balloon explaining which keys to press. A named mutex decides the role: the first instance
 * builds the tray icon and menu, opens settings when no key is set, and runs the message loop
 * until Exit; any later instance looks for "-callto" arguments and forwards the number to the
 * running instance's settings window as a string message. The shared _hkf form holds the hotkey id
 * and key strings and is reused by the settings menu.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace DrareNex
{
    static class Program
    {
        /// <summary>
        /// Requesting initial ownership means the first process holds the mutex, so its
        /// zero-timeout WaitOne below succeeds while a later process's wait fails at once and takes
        /// the forwarding branch.
        /// </summary>
        private static System.Threading.Mutex mutex = new System.Threading.Mutex(true, @"{b9f30d8d-5a64-4bc3-a5dc-9c86a4b6e4a3}");
        static HotKeyFrm _hkf;

        /// <summary> 
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                string LogDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Lanvaria Fast Log\";
                if (!Directory.Exists(LogDir))
                {
                    Directory.CreateDirectory(LogDir);
                }

                Logger.FileName = LogDir + @"\DrareNex.log";

                if (mutex.WaitOne(TimeSpan.Zero, true))
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    _hkf = new HotKeyFrm();
                    // The same id 50 is used again when the hotkey is re-registered after the
                    // settings dialog closes.
                    _hkf.HotKeyId = 50;
                    HotKeys.Register(_hkf, _hkf.HotKeyId, (Modifiers)_hkf.Mod, (Keys)_hkf.Key);

                    NotifyIcon notifyIcon1 = new NotifyIcon();
                    ContextMenu contextMenu;
                    MenuItem menuItemOpt;
                    MenuItem menuItemExit;
                    contextMenu = new ContextMenu();
                    menuItemExit = new MenuItem();
                    menuItemOpt = new MenuItem();
                    contextMenu.MenuItems.AddRange(new MenuItem[] { menuItemExit, menuItemOpt });
                    menuItemExit.Index = 1;
                    menuItemExit.Text = "В&ыход";
                    menuItemExit.Click += new EventHandler(menuItemExit_Click);

                    menuItemOpt.Index = 0;
                    menuItemOpt.Text = "Н&астройки";
                    menuItemOpt.Click += new EventHandler(menuItemOpt_Click);

                    notifyIcon1.Icon = Properties.Resources.TrayIcon;
                    notifyIcon1.Text = "DrareNex";
                    notifyIcon1.ContextMenu = contextMenu;
                    notifyIcon1.Visible = true;
                    notifyIcon1.DoubleClick += new EventHandler(menuItemOpt_Click);

                    // With no key configured, the settings dialog opens at startup through the
                    // same handler the menu uses.
                    if (_hkf.keyStr == "None")
                    {
                        menuItemOpt.PerformClick();
                    }

                    // Example: modStr "Ctrl" and keyStr "F9" give "Ctrl + F9"; an empty modStr
                    // gives just "F9", and "None" is replaced by generic wording in the balloon.
                    var hk = _hkf.modStr == "" ? _hkf.keyStr : string.Format("{0} + {1}", _hkf.modStr, _hkf.keyStr);

                    notifyIcon1.ShowBalloonTip(2000, "DrareNex", string.Format("Для звонка выделите номер и нажмите \"{0}\"", hk == "None" ? "Горячую клавишу" : hk), ToolTipIcon.Info);

                    // Blocks until Application.Exit is called from the Exit menu item; only then
                    // is the mutex released and the icon hidden so it does not stay in the tray.
                    Application.Run();

                    mutex.ReleaseMutex();

                    notifyIcon1.Visible = false;
                }
                else
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (args[i] == "-callto")
                        {
                            MessageHelper mh = new MessageHelper();
                            // Forwarding depends on finding a window with exactly this caption in
                            // the running instance.
                            int hWnd = mh.GetWindowId(null, "Настройки DrareNex v1.1");
                            // Strips the scheme: "tel:123" gives start 4 and forwards "123"; text
                            // without a colon, or with one only at index 0, is sent whole.
                            int start = args[i + 1].IndexOf(":") > 0 ? args[i + 1].IndexOf(":") + 1 : 0;
                            mh.SendWindowsStringMessage(hWnd, 0, args[i + 1].Substring(start));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteString("Error: " + ex.Message);
            }
        }

        static void menuItemOpt_Click(object sender, EventArgs e)
        {
            // While the dialog is already open, IsClosed is false and a second click or
            // double-click does nothing instead of reopening it.
            if (!_hkf.IsClosed)
            {
                return;
            }
            try
            {
                _hkf.ShowDialog();
                // Re-registers from the saved settings so a key changed in the dialog takes effect
                // right away.
                HotKeys.Register(_hkf, _hkf.HotKeyId, (Modifiers)Properties.Settings.Default.Mod, (Keys)Properties.Settings.Default.Key);
            }
            catch (Exception ex)
            {
                Logger.WriteString("Error: " + ex.Message);
            }
        }

        private static void menuItemExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }
    }
}
