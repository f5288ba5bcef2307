// The start: does the Unity host's part for each of the game's scenes, from the game's real classes,
// and prints what happened.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Show("The run", RunDemo.Run);
		Show("Coins, items, missions and the game over screen", ItemsDemo.Run);
		Show("Shop, purchases, menus and sound", ShopDemo.Run);
		Show("Facebook, global challenge, Google Play, Twitter", SocialDemo.Run);
		Show("Ads, messages, rating prompts and loading", AdsDemo.Run);
		Show("The key-and-coin level game", LevelGameDemo.Run);
		Show("The tube runner, the T-junction track and the world scripts", WorldDemo.Run);
	}

	static void Show(string title, Action demo)
	{
		Console.WriteLine("== " + title);
		EngineHost.Reset();
		demo();
		Console.WriteLine();
	}
}
