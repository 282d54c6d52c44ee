using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class IniParser
    {
        public IniParser(string path)
        {
            throw new NotImplementedException("issue 3");
        }

        public string GetSetting(string section, string key)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
