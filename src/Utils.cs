using System;
using System.Text;
using Microsoft.Win32;

namespace DrareNex
{
    /// <summary>
    /// перечисление модификаторов
    /// </summary>
    [Flags] //для получения доступа к этому перечню как к набору битовых масок
    internal enum Modifiers : uint
    { NONE = 0, ALT = 1, CONTROL = 2, SHIFT = 4, WIN = 8 }

    static class Utils
    {
        public static string SetP(string p)
        {
            byte[] byt = new UTF8Encoding().GetBytes(p);
            string encodedPassword = System.Convert.ToBase64String(byt);
            return encodedPassword;
        }

        public static string GetP(string ep)
        {
            byte[] b = System.Convert.FromBase64String(ep);
            string decodedPassword = new UTF8Encoding().GetString(b);
            return decodedPassword;
        }

        public static void RegisterProtocol(string protocol, string execPath)
        {
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + protocol, "URL Protocol", "");
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + protocol + @"\shell\open\command", "", "\"" + execPath + "\"" + " \"-callto\" " + "\"%1\"");
        }

        public static void UnregisterProtocol(string protocol, string execPath)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(protocol + @"\shell\open\command", true))
            {
                if (key != null)
                {
                    string value = (string)key.GetValue("", "");
                    if (value.Contains(execPath))
                    {
                        key.DeleteValue("");
                    }
                }
            }
        }
    }
}
