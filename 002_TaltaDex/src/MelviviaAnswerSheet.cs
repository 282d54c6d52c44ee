using System;
using System.Collections.Generic;

namespace TaltaDex
{
    /// <summary>
    /// One answer sheet as AnswerSheetParser.exe reads it: the ID grids (per grid, rows of ten
    /// bubbles) and one row of marks per question.
    /// </summary>
    public class MelviviaAnswerSheet
    {
        public bool[][][] sheetIds;
        public bool[][] marks;
    }
}
