using System;
using System.Collections.Generic;

namespace TaltaDex
{
    public class MelviviaAnswerSheet
    {
    }
}
