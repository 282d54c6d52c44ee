using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class SymmetricEncryption
    {
        public static string encrypt(string text)
        {
            throw new NotImplementedException("issue 3");
        }

        public static string decrypt(string text)
        {
            throw new NotImplementedException("issue 3");
        }
    }
}
