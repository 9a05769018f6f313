// Stand-in for the Shakespeare library's NotificationServer, which can't be had: only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Shakespeare
{
	public class NotificationServer
	{
		public static readonly NotificationServer instance = new NotificationServer();

		private List<(GameObject observer, string name, Action<object> callback)> observers = new List<(GameObject, string, Action<object>)>();

		public void addObserver(GameObject observer, string name, Action<object> callback)
		{
			observers.Add((observer, name, callback));
		}

		// Calls every observer of that name whose GameObject still lives.
		public void postNotification(string name, object note)
		{
			observers.RemoveAll(entry => entry.observer == null);
			foreach (var entry in observers.FindAll(entry => entry.name == name))
			{
				entry.callback(note);
			}
		}
	}
}
