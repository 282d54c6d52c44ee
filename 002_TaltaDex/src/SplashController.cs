/*
 * Shared fields that a worker thread writes and the splash form polls.
 */
using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class SplashController
    {
        public volatile string message;
        public volatile int donePercent;
    }
}
