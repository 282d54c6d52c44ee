using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;

namespace OMR {
    /// <summary>
    /// Reads the bubbles of one answer sheet. The template file is a JSON object with one entry
    /// per sheet name: { "width", "height", "radius", "numberBlocks": [...], "answerBlocks": [...] },
    /// each block { "x", "y", "dx", "dy", "rows", "cols" } in the sheet's own pixels. The image is
    /// scaled to width x height and a bubble counts as marked when more than half of the circle of
    /// the given radius around its centre is dark.
    /// </summary>
    public class OMREngine {
        public bool inDepthFeedBack;
        public bool convertImage2BlackAndWhite;
        public event ProcessUpdatedHandler onInDepthProessUpdate;
        public List<OMRBlock> NumberBlocks = new List<OMRBlock>();
        public List<OMRBlock> AnswerBlocks = new List<OMRBlock>();

        private string image, template, sheetName;
        private int width, height, radius;
        private float[] darkness;

        public OMREngine(string image, string template, string sheetName, string akTitle) {
            this.image = image;
            this.template = template;
            this.sheetName = sheetName;
        }

        public void StartProcess() {
            NumberBlocks.Clear();
            AnswerBlocks.Clear();
            JObject sheet = (JObject)JObject.Parse(File.ReadAllText(template))[sheetName];
            if (sheet == null)
                throw new Exception("Sheet " + sheetName + " is not in template " + template);
            width = (int)sheet["width"];
            height = (int)sheet["height"];
            radius = (int)sheet["radius"];
            foreach (JObject block in sheet["numberBlocks"])
                NumberBlocks.Add(new OMRBlock(block));
            foreach (JObject block in sheet["answerBlocks"])
                AnswerBlocks.Add(new OMRBlock(block));

            loadImage();
            int done = 0, total = NumberBlocks.Count + AnswerBlocks.Count;
            foreach (OMRBlock block in NumberBlocks.Concat(AnswerBlocks)) {
                for (int row = 0; row < block.NumberOfLines; row++)
                    for (int col = 0; col < block.Options; col++)
                        block.BinaryMaskedOMs[row, col] = bubbleDarkness(block.X + col * block.DX, block.Y + row * block.DY) > 0.5f;
                if (inDepthFeedBack && onInDepthProessUpdate != null)
                    onInDepthProessUpdate(new ProgressUpdateEventArgs { Percent = 100 * ++done / total });
            }
        }

        /// <summary>
        /// The darkness (0 white .. 1 black) of each pixel of the image scaled to the sheet's
        /// size; with convertImage2BlackAndWhite each pixel is either 0 or 1.
        /// </summary>
        private void loadImage() {
            Image original;
            try {
                original = Image.FromFile(image);
            }
            catch (Exception ex) {
                throw new Exception("Could not read image " + image + ": " + ex.Message);
            }
            using (original)
            using (Bitmap bmp = new Bitmap(original, width, height)) {
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] bytes = new byte[data.Stride * height];
                Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                bmp.UnlockBits(data);
                darkness = new float[width * height];
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++) {
                        int p = y * data.Stride + x * 4;
                        float d = 1 - (0.114f * bytes[p] + 0.587f * bytes[p + 1] + 0.299f * bytes[p + 2]) / 255;
                        darkness[y * width + x] = convertImage2BlackAndWhite ? (d > 0.5f ? 1 : 0) : d;
                    }
            }
        }

        private float bubbleDarkness(int cx, int cy) {
            float sum = 0;
            int count = 0;
            for (int y = Math.Max(0, cy - radius); y <= Math.Min(height - 1, cy + radius); y++)
                for (int x = Math.Max(0, cx - radius); x <= Math.Min(width - 1, cx + radius); x++)
                    if ((x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius) {
                        sum += darkness[y * width + x];
                        count++;
                    }
            return count == 0 ? 0 : sum / count;
        }
    }
}
