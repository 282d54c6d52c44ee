using System;
using System.Collections.Generic;

namespace OMR
{
    public delegate void ProcessUpdatedHandler(ProgressUpdateEventArgs e);

    public class ProgressUpdateEventArgs : EventArgs
    {
    }

    public class OpticalReader
    {
    }

    public class OMRBlock
    {
        public bool[,] BinaryMaskedOMs;
        public int NumberOfLines;
        public int Options;
    }

    public class OMREngine
    {
        public bool inDepthFeedBack;
        public bool convertImage2BlackAndWhite;
        public event ProcessUpdatedHandler onInDepthProessUpdate;
        public List<OMRBlock> NumberBlocks = new List<OMRBlock>();
        public List<OMRBlock> AnswerBlocks = new List<OMRBlock>();

        public OMREngine(string image, string template, string sheetName, string akTitle)
        {
        }

        public void StartProcess()
        {
            throw new NotImplementedException("issue 8");
        }
    }
}
