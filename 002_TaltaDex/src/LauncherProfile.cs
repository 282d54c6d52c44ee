/*
 * Data record for a profile: an id fixed at construction, plus an index, name and url that callers
 * may change later.
 */
using System.Security.Cryptography;
using System.Management;

namespace TaltaDex
{
    public class LauncherProfile
    {
        public readonly int id;
        public string name;
        public string index;
        public string url;

        public LauncherProfile(int id, string index, string name, string url)
        {
            this.id = id;
            this.index = index;
            this.name = name;
            this.url = url;
        }
    }
}
