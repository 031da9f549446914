/*
 * Helpers for stored passwords and for a URL protocol handler. Passwords are kept as Base64 of
 * their UTF-8 bytes and decoded when a call request is sent; RegisterProtocol writes the registry
 * entries that make Windows start the given program with "-callto" and the clicked link, and
 * UnregisterProtocol removes that command only when it mentions the given path.
 */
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
        /// <summary>
        /// Example: "abc" encodes to "YWJj"; DecodePassword reverses it and throws FormatException
        /// on text that is not valid Base64.
        /// </summary>
        public static string EncodePassword(string password)
        {
            return Convert.ToBase64String(new UTF8Encoding().GetBytes(password));
        }

        public static string DecodePassword(string encodedPassword)
        {
            return new UTF8Encoding().GetString(Convert.FromBase64String(encodedPassword));
        }

        public static void RegisterProtocol(string protocol, string execPath)
        {
            // The empty "URL Protocol" value marks the key as a URL scheme handler.
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + protocol, "URL Protocol", "");
            // For execPath C:\a.exe the command reads "C:\a.exe" "-callto" "%1", where Windows
            // substitutes the full link for %1.
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + protocol + @"\shell\open\command", "", "\"" + execPath + "\"" + " \"-callto\" " + "\"%1\"");
        }

        public static void UnregisterProtocol(string protocol, string execPath)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(protocol + @"\shell\open\command", true))
            {
                if (key != null)
                {
                    string value = (string)key.GetValue("", "");
                    // The path check leaves another program's handler untouched; only the command
                    // value is deleted, not the keys.
                    if (value.Contains(execPath))
                    {
                        key.DeleteValue("");
                    }
                }
            }
        }
    }
}
