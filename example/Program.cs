using System;
using UnityEngine;

// Plays the game from standard input, one command a line, until the input ends or the game quits.
// PlayerPrefs are kept in PersistentData, and the board in StreamingAssets, beside this program.
var host = new Host();
string line;
while (!Application.quitting && (line = Console.ReadLine()) != null)
{
    host.Do(line);
}
