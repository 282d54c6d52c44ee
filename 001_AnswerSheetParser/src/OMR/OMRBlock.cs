using System;
using Newtonsoft.Json.Linq;

namespace OMR {
    public delegate void ProcessUpdatedHandler(ProgressUpdateEventArgs e);

    public class ProgressUpdateEventArgs : EventArgs {
        public int Percent;
    }

    /// <summary>
    /// A grid of bubbles on the sheet: the centre of the first bubble (X, Y), the distance to the
    /// next column (DX) and row (DY), all in the template's coordinates. A number block has one
    /// row per digit and a column per digit value; an answer block one row (line) per question
    /// and a column per option.
    /// </summary>
    public class OMRBlock {
        public bool[,] BinaryMaskedOMs;
        public int NumberOfLines;
        public int Options;
        public int X, Y, DX, DY;

        public OMRBlock(JObject block) {
            X = (int)block["x"];
            Y = (int)block["y"];
            DX = (int)block["dx"];
            DY = (int)block["dy"];
            NumberOfLines = (int)block["rows"];
            Options = (int)block["cols"];
            BinaryMaskedOMs = new bool[NumberOfLines, Options];
        }
    }
}
