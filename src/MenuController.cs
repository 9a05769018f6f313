using UnityEngine;

public class MenuController : MonoBehaviour
{
	// Its Yes, No and Later buttons send userPromptYes, userPromptNo and userPromptLater.
	public GameObject localNotificationsPanel;
	
	public void showLocalNotificationsPanel(int style)
	{
		// The panel has one look, so style is not used.
		localNotificationsPanel.SetActive(true);
	}
	
	public void hideLocalNotificationsPanel()
	{
		localNotificationsPanel.SetActive(false);
	}
}
