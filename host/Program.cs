using System;
using UnityEngine;

/// <summary>
/// Does Unity's part: runs the frames of the game.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i < 30; i++)
			EngineLoop.Step();
		Console.WriteLine("Ran {0} frames.", Time.frameCount);
	}
}
