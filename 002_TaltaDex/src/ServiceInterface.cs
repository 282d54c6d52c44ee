using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class ServiceInterface
    {
        public static Dictionary<string, string> sendInfo2Server(LauncherProfile lp, string url, Dictionary<string, string> vars)
        {
            throw new NotImplementedException("issue 4");
        }

        public static string serializeTableContents(Dictionary<string, object>[] rows, string[] cols)
        {
            throw new NotImplementedException("issue 4");
        }

        public static Dictionary<string, object>[] deserializeTableContents(string str)
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
