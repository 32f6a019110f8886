/*
 * On first run, marked by PlayerPrefs "timer" being 0, sends the configured notification and
 * records that run along with the current time.
 */
using UnityEngine;

public class notificationSender:MonoBehaviour
{
	public ELANNotification notification;
	public Transform GUIObject;
	
	string delay;
	string rep;
	
	void Start(){
		// Delay and repetition go through strings and back through TryParse, and the notification
		// is sent only if both parse.
		delay = notification.delay + string.Empty;
		rep = notification.repetition + string.Empty;
		if(PlayerPrefs.GetInt("timer")==0){
			if (int.TryParse(delay, out notification.delay) && int.TryParse(rep, out notification.repetition))
			{
				notification.send();
			}
			PlayerPrefs.SetInt("timer",1);
			// Stores the current time as its ToBinary long value in text form.
			PlayerPrefs.SetString ("sysString", System.DateTime.Now.ToBinary().ToString());
		}
	}
}
