using UnityEngine;

public class BuildTimeConfig : MonoBehaviour
{
	// The build's arguments, as "-flag value" pairs.
	public string[] args = new string[0];
	
	public string argStringForFlag(string flag, string defaultValue)
	{
		int index = System.Array.IndexOf(args, "-" + flag);
		return (index >= 0 && index + 1 < args.Length) ? args[index + 1] : defaultValue;
	}
}
