/*
 * Every request this WebClient creates gets the given timeout, both for getting a response and, on
 * HTTP requests, for each read or write of the stream.
 */
using System;
using System.Collections.Generic;

namespace TaltaDex
{
    /// <summary>
    /// A WebClient whose requests give up after the given number of seconds.
    /// </summary>
    public class TimedWebClient : System.Net.WebClient
    {
        private int timeoutMillis;

        public TimedWebClient(int timeoutSecs)
        {
            // Stored in milliseconds, the unit WebRequest timeouts use: 30 seconds gives 30000.
            timeoutMillis = timeoutSecs * 1000;
        }

        protected override System.Net.WebRequest GetWebRequest(Uri address)
        {
            System.Net.WebRequest request = base.GetWebRequest(address);
            request.Timeout = timeoutMillis;
            if (request is System.Net.HttpWebRequest)
                ((System.Net.HttpWebRequest)request).ReadWriteTimeout = timeoutMillis;
            return request;
        }
    }
}
