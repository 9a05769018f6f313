/*
 * On iOS, asks players whether they want a reminder and, if they agree, schedules a local
 * notification when a free gift or daily reward completes. bootstrap subscribes the two handlers.
 * Each handler loads the saved answers on first use, then either shows the prompt if it is still
 * unanswered or reschedules the notification. The prompt buttons call the userPrompt methods,
 * which record the answer in player storage.
 */
using UnityEngine;
using Shakespeare;

public class LocalNotificationController : MonoBehaviour
{
	bool displayedPrompt;
	bool userAgreedToNotifications;
	bool didLoad;
	public string localNotificationSoundName = "ShootyAlarm.caf";
	
	
	void bootstrap()
	{
		// On other platforms no observers are added, so these events never reach the handlers.
		if (Application.platform != RuntimePlatform.IPhonePlayer)
			return;
		
		//observe for the gift comes back
		NotificationServer.instance.addObserver(this.gameObject,"FreeGiftDidEnd",freeGiftDidComplete);
		
		//observe for the daily bonus
		NotificationServer.instance.addObserver(this.gameObject,"DailyRewardWasCollected",dailyRewardDidComplete);
	}
	
	public void freeGiftDidComplete(object note)
	{
		// Both handlers share this lazy load, so the saved answers are read before the first
		// decision.
		if(!didLoad)
		{
			loadPrefs();
		}
		didLoad = true;
		// Gift events show the prompt only once the gift total exceeds the configured count; with
		// a count of 3, the fourth gift prompts.
		if(displayedPrompt == false && EconomyController.playerTotalFreeGifts() > EnvironmentController.intForKey("local notify after gift count"))
		{
			GameController.instance.menuController.showLocalNotificationsPanel(2);
		}
		else
		{
			if(userAgreedToNotifications == true)
			{
				registerTheNotification();
			}
		}
	}
	
	public void dailyRewardDidComplete(object note)
	{
		if(!didLoad)
		{
			loadPrefs();
		}
		didLoad = true;
		// Unlike gifts, a daily reward shows the prompt with no count threshold.
		if(displayedPrompt == false)
		{
			GameController.instance.menuController.showLocalNotificationsPanel(2);
		}
		else
		{
			if(userAgreedToNotifications == true)
			{
				registerTheNotification();
			}
		}
	}
	
	public void userPromptYes()
	{
		displayedPrompt = true;
		userAgreedToNotifications = true;
		savePrefs();
		hidePrompt();
		
		registerTheNotification();
	}
	
	public void userPromptNo()
	{
		// The agreed flag keeps its loaded value; saving both keeps storage in step with memory.
		displayedPrompt = true;

		savePrefs();
		hidePrompt();
	}
	
	public void userPromptLater()
	{
		// Leaves displayedPrompt false and saves nothing, so the next gift or reward shows the
		// prompt again.
		hidePrompt();
	}
	
	void hidePrompt()
	{
		GameController.instance.menuController.hideLocalNotificationsPanel();
	}
	
	private void registerTheNotification()
	{
		// One notification is pending at a time, so an earlier one is replaced.
		NotificationServices.CancelAllLocalNotifications();
		LocalNotification notification = new LocalNotification();
		// Fires the configured number of hours after scheduling, so each completion pushes the
		// reminder later.
		notification.fireDate = System.DateTime.Now.AddHours(EnvironmentController.intForKey("local notify after hours"));
		notification.alertBody = "Your free gift is ready!";
		notification.soundName = localNotificationSoundName;
		NotificationServices.ScheduleLocalNotification(notification);
	}
	
	private void loadPrefs()
	{
		displayedPrompt = MathfExtensions.parseBool(EconomyController.playerStringForKey("MIGHTY_LOCAL_NOTIFICATIONS_DISPLAYED", null));
		userAgreedToNotifications = MathfExtensions.parseBool(EconomyController.playerStringForKey("MIGHTY_LOCAL_NOTIFICATIONS_AGREED", null));
	}
	
	private void savePrefs()
	{
		// bool.ToString writes "True" or "False", which loadPrefs reads back through parseBool.
		EconomyController.setPlayerStringForKey("MIGHTY_LOCAL_NOTIFICATIONS_DISPLAYED", displayedPrompt.ToString());
		EconomyController.setPlayerStringForKey("MIGHTY_LOCAL_NOTIFICATIONS_AGREED", userAgreedToNotifications.ToString());
		EconomyController.save();
	}
}
