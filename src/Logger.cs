using System;
using System.IO;

namespace DrareNex
{
    static class Logger
    {
        public static string FileName;

        public static void WriteString(string str)
        {
            File.AppendAllText(FileName, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + str + Environment.NewLine);
        }
    }
}
