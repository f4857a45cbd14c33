// The start: builds the game scene (optional arguments: screen width and height), runs its first
// frame, then one command a line from standard input, printing a state line after each.
using System;

var scene = args.Length == 2 ? new GameScene(int.Parse(args[0]), int.Parse(args[1])) : new GameScene();
UnityEngine.Host.Frame(GameScene.Step);
Console.WriteLine(scene.State());
for (string line; (line = Console.ReadLine()?.Trim()) != null;) {
	string said = scene.Command(line);
	if (said != null) Console.WriteLine(said);
	Console.WriteLine(scene.State());
	if (line == "quit") break;
}
