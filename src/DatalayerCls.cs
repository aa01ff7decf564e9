/*
 * Appends timestamped error lines to one log file under local application data, creating that
 * folder if needed. A static lock keeps lines written by concurrent threads whole.
 */
using System;
using System.IO;

namespace DaldeLia
{
    public class DatalayerCls
    {
        public static readonly string Error_Log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "DaldeLia_errors.log");

        private static readonly object Log_Lock = new object();

        public void Insert_Error(string message, string where)
        {
            lock (Log_Lock)
            {
                File.AppendAllText(Error_Log, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + where + " | " + message + Environment.NewLine);
            }
        }
    }
}
