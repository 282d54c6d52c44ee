/*
 * Reads the filled marks from a scanned answer sheet with an OMR engine and prints them as JSON.
 * Main acts only when given exactly four arguments, and writes whatever parseAnswerSheet returns
 * to standard output. parseAnswerSheet runs the engine up to twice. On success it reports status 0
 * with each number block's marks in rows of ten and all answer marks in rows sized by each block's
 * option count. If both attempts throw, it reports status -1 with the last error message.
 */
using System;
using Newtonsoft.Json.Linq;
using OMR;

namespace AnswerSheetParser {
    class Program {
        static void Main(string[] args) {
            // With any other argument count, nothing is printed.
            if (args.Length == 4) {
                Console.Write(parseAnswerSheet(args[0], args[1], args[2], args[3]));
            }
        }

        /// <summary>
        /// Receives the engine's progress updates and discards them.
        /// </summary>
        private static void engine_onInDepthProessUpdate(ProgressUpdateEventArgs e) {
        }

        public static JObject parseAnswerSheet(String imageFilename, String templateFilename, String sheetName, String akTitle) {
            JObject answerSheetData = new JObject();
            // *** This parser function supports two attempts.
            for (int i = 1, n = 2; i <= n; i++) {
                try {
                    // Each attempt builds a new engine, so no state from a failed attempt is
                    // reused.
                    var engine = new OMREngine(imageFilename, templateFilename, sheetName, akTitle);
                    engine.inDepthFeedBack = true;
                    engine.convertImage2BlackAndWhite = true;
                    engine.onInDepthProessUpdate += engine_onInDepthProessUpdate;
                    engine.StartProcess();
                    JObject answerSheet = new JObject();
                    JArray sheetIds = new JArray();
                    for (int j = 0; j < engine.NumberBlocks.Count; j++) {
                        JArray sheetId = new JArray();
                        sheetIds.Add(sheetId);
                        // k carries across grid rows but resets for each block. A block of 25
                        // cells therefore gives rows of 10, 10 and 5, whatever the grid's width.
                        int k = 0;
                        JArray sheetIdsRow = new JArray();
                        for (int row = 0; row < engine.NumberBlocks[j].BinaryMaskedOMs.GetLength(0); row++) {
                            for (int col = 0; col < engine.NumberBlocks[j].BinaryMaskedOMs.GetLength(1); col++) {
                                bool mark = engine.NumberBlocks[j].BinaryMaskedOMs[row, col];
                                if (k == 0) {
                                    sheetIdsRow = new JArray();
                                    sheetId.Add(sheetIdsRow);
                                }
                                sheetIdsRow.Add(mark);
                                k = (k + 1) % 10;
                            }
                        }
                    }
                    answerSheet["sheetIds"] = sheetIds;
                    JArray marks = new JArray();
                    // Rows from every answer block go into one flat list. option resets for each
                    // block, so a block with 4 options and 8 cells adds two rows of 4.
                    for (int block = 0; block < engine.AnswerBlocks.Count; block++) {
                        int option = 0;
                        bool[,] binaryMaskedOMs = engine.AnswerBlocks[block].BinaryMaskedOMs;
                        JArray marksRow = new JArray();
                        for (int row = 0; row < binaryMaskedOMs.GetLength(0); row++) {
                            for (int col = 0; col < binaryMaskedOMs.GetLength(1); col++) {
                                bool mark = binaryMaskedOMs[row, col];
                                if (option == 0) {
                                    marksRow = new JArray();
                                    marks.Add(marksRow);
                                }
                                marksRow.Add(mark);
                                option = (option + 1) % engine.AnswerBlocks[block].Options;
                            }
                        }
                    }
                    answerSheet["marks"] = marks;
                    // status and answerSheet are set only once both arrays are complete.
                    answerSheetData["status"] = 0;
                    answerSheetData["answerSheet"] = answerSheet;
                }
                catch (Exception e) {
                    // A failed first attempt is retried without being recorded.
                    if (i == n) {
                        answerSheetData["status"] = -1;
                        answerSheetData["message"] = e.Message;
                    }
                    continue;
                }
                break;
            }
            return answerSheetData;
        }
    }
}
