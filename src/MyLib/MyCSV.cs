/*
 * Turns CSV text into a two-dimensional string grid. The text is split into lines on newline
 * characters, and each line is split into fields by a regular expression. The fields are then
 * copied row by row, with doubled quotes collapsed.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Linq;

namespace MyLib {

    public class MyCSV : MonoBehaviour {

        public static string[,] CSVLoad(ref TextAsset csvtext) {
            return SplitCsvGrid(csvtext.text);
        }

        public static string[,] SplitCsvGrid(string csvText) {
            // Indexing the one-character string gives the newline char that Split expects.
            string[] csvGyo = csvText.Split("\n"[0]);
 
            int colcount = 0;
            // The column count is the widest line's.
            for(int i = 0; i < csvGyo.Length; i++) {
                string[] strGyo = SplitCsvLine(csvGyo[i]);
                colcount = Mathf.Max(colcount, strGyo.Length);
            }

            //行[]列[]の順で配列宣言
            string[,] csvData = new string[csvGyo.Length-1, colcount-1];

            for(int row = 0; row < csvGyo.Length-1; ++ row) {
                string[] line = SplitCsvLine(csvGyo[row]);
 
                for(int column = 0; column < line.Length-1; ++ column) {
                    csvData[row, column] = line[column];
                    // A quoted field keeps its inner "" pairs from the regex match, so each pair
                    // becomes one quote here.
                    csvData[row, column] = csvData[row, column].Replace("\"\"", "\"");
                }
            }

            return csvData;
        }

        public static string[] SplitCsvLine(string line) {
            return (from Match m in Regex.Matches(line,
                    @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
                    RegexOptions.ExplicitCapture)
                    select m.Groups[1].Value).ToArray();
        }
    }

}
