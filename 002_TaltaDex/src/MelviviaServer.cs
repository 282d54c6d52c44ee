using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class MelviviaServer
    {
        public static void passCommandToAnotherRunningApp(string json)
        {
            throw new NotImplementedException("issue 3");
        }

        public static void initialize(int port)
        {
            throw new NotImplementedException("issue 3");
        }

        public static void stop()
        {
            throw new NotImplementedException("issue 3");
        }

        public static int getListeningPortNumber()
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
