using System.IO;
using JdssService;

namespace DaldeLia.Tests
{
    // Starts the stand-in servers once for the whole test assembly, on a fresh temp database.
    public static class Servers
    {
        private static readonly object Gate = new object();
        private static bool Started;

        public static void Start()
        {
            lock (Gate)
            {
                if (Started)
                    return;
                string Dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(Dir);
                JdssHost.Start("http://localhost:5080", Path.Combine(Dir, "jdss.db"));
                Started = true;
            }
        }
    }
}
