using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace TaltaDex
{
    public class RegistryUtil
    {
        public static void RenameSubKey(RegistryKey parent, string oldName, string newName)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
