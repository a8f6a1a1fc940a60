// The start: builds the game's scene on the Unity stand-in and plays the player's typed actions, one per
// line, until input ends (see README.md).
using System;

GameScene.Build();
Console.WriteLine(GameScene.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(GameScene.Act(line));
}
