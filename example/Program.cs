// Does Unity's part: builds the scene as the scene file would, starts it, and feeds it input.
using System;
using UnityEngine;
using Shakespeare;

public static class Program
{
	// The build's arguments are the program's own, e.g. -marketplaceforlinking amazon.
	public static GameObject startScene(string[] buildArgs)
	{
		BuildTimeConfig buildTimeConfig = new GameObject().AddComponent<BuildTimeConfig>();
		buildTimeConfig.args = buildArgs;
		GameObject game = new GameObject();
		MenuController menuController = game.AddComponent<MenuController>();
		menuController.localNotificationsPanel = new GameObject();
		menuController.localNotificationsPanel.SetActive(false);
		game.AddComponent<GameController>().menuController = menuController;
		game.AddComponent<LODController>().buildTimeConfigPrefab = buildTimeConfig;
		game.AddComponent<LocalNotificationController>();
		game.SendMessage("Start");
		return game;
	}

	// A line is an event of the game's gift and reward code, or a press of the panel's buttons.
	public static void feed(GameObject game, string line)
	{
		if (line == "FreeGiftDidEnd" || line == "DailyRewardWasCollected")
		{
			NotificationServer.instance.postNotification(line, null);
		}
		else
		{
			game.SendMessage(line);
		}
	}

	public static void Main(string[] args)
	{
		GameObject game = startScene(args);
		LODController lod = LODController.instance;
		Console.WriteLine("Quality: " + lod.Quality);
		Console.WriteLine("ExplosionQuality: " + lod.ExplosionQuality);
		Console.WriteLine("targetFrameRate: " + Application.targetFrameRate);
		Console.WriteLine("IsIOS: " + lod.IsIOS + ", IsGooglePlay: " + lod.IsGooglePlay + ", IsAmazon: " + lod.IsAmazon);
		Console.WriteLine("isFireTV: " + lod.isFireTV() + ", isKindle2ndGenCheck: " + lod.isKindle2ndGenCheck() + ", IsWeakAmazonDeviceCheck: " + LODController.IsWeakAmazonDeviceCheck());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			feed(game, line);
			Console.WriteLine("panel shows: " + GameController.instance.menuController.localNotificationsPanel.activeSelf);
			foreach (LocalNotification notification in NotificationServices.scheduledLocalNotifications)
			{
				Console.WriteLine("scheduled: " + notification.fireDate + ", \"" + notification.alertBody + "\", " + notification.soundName);
			}
		}
	}
}
