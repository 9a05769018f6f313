using UnityEngine;

public class GameController : MonoBehaviour
{
	private static GameController sharedInstance = null;
	public static GameController instance
	{
		get
		{
			if (sharedInstance == null)
			{
				sharedInstance = FindObjectOfType(typeof(GameController)) as GameController;
			}
			return sharedInstance;
		}
	}
	
	public MenuController menuController;
	
	void Start()
	{
		// The controllers sit on this object; nothing else starts them.
		gameObject.SendMessage("bootstrap");
	}
}
