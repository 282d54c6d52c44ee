using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class POSInterface : ServiceInterface
    {
        public static void initialize(LauncherProfile lp = null)
        {
            throw new NotImplementedException("issue 10");
        }
    }
}
