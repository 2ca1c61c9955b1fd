// The example plays Unity's part: it opens the first scene, then passes on the player's commands,
// one a line, until input ends or the game quits.
using System;
using UnityEngine;

if (args.Length > 0 && args[0] == "cn") {
	Application.systemLanguage = SystemLanguage.Chinese;
}
PlayerPrefs.UseFile("playerprefs.txt");
Scenes.Register();
Engine.Open("Intro");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null) {
	Commands.Run(line);
}
