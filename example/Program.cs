// The start: registers the scenes in build order and runs the player on build index 0 (or the scene named by
// the first argument), reading typed commands from standard input.
using System;
using UnityEngine;

Scenes.Register();
Player.Run(args.Length > 0 ? args[0] : "0", Console.In, Console.Out);
