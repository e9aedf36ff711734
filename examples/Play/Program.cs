// The start: does the host's part. Boots Title, then reads commands, one a line, from standard input:
//   tap NAME                    the NGUI click on the active object NAME
//   send OBJECT FUNCTION [ARG]  SendMessage to OBJECT with the string[] of the ARGs
//   wait SECONDS                runs frames for that much game time
//   show                        the active objects, their sprites, labels and the clips playing
// It prints each scene it loads and each log line (a line repeated at once is counted, not reprinted).
using System;
using System.Linq;
using UnityEngine;

string strLast = null;
int iRepeat = 0;
void Flush() {
    if (iRepeat > 0) Console.WriteLine("  (x" + (iRepeat + 1) + ")");
    iRepeat = 0;
}
Host.OnOutput += s => {
    if (s == strLast) { iRepeat++; return; }
    Flush();
    strLast = s;
    Console.WriteLine(s);
};

Host.Start("Title");
string line;
while ((line = Console.ReadLine()) != null) {
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0 || w[0].StartsWith("#")) continue;
    Flush();
    strLast = null;
    Console.WriteLine("> " + line.Trim());
    switch (w[0]) {
        case "tap": Host.Tap(w[1]); break;
        case "send": Host.Send(w[1], w[2], w.Skip(3).ToArray()); break;
        case "wait": Host.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
        case "show": Flush(); Console.Write(Host.Show()); break;
        default: Console.WriteLine("unknown command: " + w[0]); break;
    }
}
Flush();
