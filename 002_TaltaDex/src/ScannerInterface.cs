using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class ScannerInterface
    {
        public enum ScanSize { A4, A5 }
    }
}
