/*
 * Drives LocalNotificationController with events and button presses through Program.feed on iOS or
 * Android, then checks the panel, the saved answers in the prefs file and the scheduled
 * notifications.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LocalNotificationControllerTests : Scene
{
	public LocalNotificationControllerTests()
	{
		// NotificationServices keeps its list in a static field, so each test clears what earlier
		// tests scheduled.
		NotificationServices.CancelAllLocalNotifications();
	}

	private bool panelShows
	{
		get { return GameController.instance.menuController.localNotificationsPanel.activeSelf; }
	}

	private void feed(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.feed(game, line);
		}
	}

	[Theory]
	[InlineData("IPhonePlayer", true)]
	[InlineData("Android", false)]
	public void dailyRewardPromptsOnIosOnly(string platform, bool prompts)
	{
		start(platform);
		feed("DailyRewardWasCollected");
		Assert.Equal(prompts, panelShows);
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(3, false)]
	public void freeGiftPromptsOverTheConfiguredCount(int gifts, bool prompts)
	{
		// With the configured count of 3, four gifts prompt and three do not, so the count must
		// exceed it.
		File.WriteAllText(prefs, "PlayerTotalFreeGifts=" + gifts);
		start("IPhonePlayer");
		feed("FreeGiftDidEnd");
		Assert.Equal(prompts, panelShows);
	}

	[Fact]
	public void yesSavesAndRegistersOnEachLaterEvent()
	{
		start("IPhonePlayer");
		feed("DailyRewardWasCollected", "userPromptYes");
		Assert.False(panelShows);
		Assert.Contains("MIGHTY_LOCAL_NOTIFICATIONS_AGREED=True", File.ReadAllText(prefs));
		LocalNotification first = Assert.Single(NotificationServices.scheduledLocalNotifications);
		Assert.Equal("ShootyAlarm.caf", first.soundName);
		// The range allows for DateTime.Now being read after scheduling, against the 24-hour
		// setting.
		Assert.InRange(first.fireDate, DateTime.Now.AddHours(23), DateTime.Now.AddHours(24));
		feed("FreeGiftDidEnd");
		Assert.False(panelShows);
		// A later event with Yes saved replaces the notification rather than adding one.
		Assert.NotSame(first, Assert.Single(NotificationServices.scheduledLocalNotifications));
	}

	[Fact]
	public void noSavesAndStopsPromptingAndRegistering()
	{
		start("IPhonePlayer");
		feed("DailyRewardWasCollected", "userPromptNo");
		Assert.False(panelShows);
		Assert.Contains("MIGHTY_LOCAL_NOTIFICATIONS_DISPLAYED=True", File.ReadAllText(prefs));
		feed("DailyRewardWasCollected");
		Assert.False(panelShows);
		Assert.Empty(NotificationServices.scheduledLocalNotifications);
	}

	[Fact]
	public void laterSavesNothingAndPromptsAgain()
	{
		start("IPhonePlayer");
		feed("DailyRewardWasCollected", "userPromptLater");
		Assert.False(panelShows);
		Assert.DoesNotContain("MIGHTY", File.ReadAllText(prefs));
		feed("DailyRewardWasCollected");
		Assert.True(panelShows);
	}

	[Fact]
	public void aNewRunKeepsTheSavedAnswers()
	{
		start("IPhonePlayer");
		feed("DailyRewardWasCollected", "userPromptYes");
		end();
		// Only the prefs file carries over, so the run after it acts on the saved agreement.
		NotificationServices.CancelAllLocalNotifications();
		start("IPhonePlayer");
		feed("DailyRewardWasCollected");
		Assert.False(panelShows);
		Assert.Single(NotificationServices.scheduledLocalNotifications);
	}
}
