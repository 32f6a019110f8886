// Stand-in for the ELAN local-notification plugin (not the plugin): send() logs the notification
// that it would schedule with the device.
using System;
using UnityEngine;

[Serializable]
public class ELANNotification {

	// seconds until the notification, and between repeats (0: once)
	public int delay;
	public int repetition;

	public void send () {
		Debug.Log ("notification in " + delay + " s, repeated every " + repetition + " s");
	}
}
