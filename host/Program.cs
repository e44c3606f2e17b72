// Starts the game: loads the main scene and plays it from commands read one a line, until the
// input ends or the game quits. PlayerPrefs live in playerprefs.txt, or in the file after --prefs.
using UnityEngine;

Engine.SetPrefsPath(args.Length == 2 && args[0] == "--prefs" ? args[1] : "playerprefs.txt");
GameHost theHost = new GameHost();
string theLine;
while (!Engine.quitRequested && (theLine = Console.ReadLine()) != null)
{
    string theReply = theHost.Command(theLine);
    if (0 < theReply.Length)
    {
        Console.WriteLine(theReply);
    }
}
