using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class TimedWebClient : System.Net.WebClient
    {
        public TimedWebClient(int timeoutSecs)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
