/*
 * Shows short-lived debug messages in a Text named txtLog under the Canvas, and also appends them
 * to a static log string and the Unity console. add and clear look up the Text on first need, show
 * it and set timer to one second. Update counts that second down and then hides the Text.
 */
using UnityEngine;

using UnityEngine.UI;

public class DebugManager : MonoBehaviour {

	static string log = string.Empty;
	static Text txtLog;

	static float timer = -1;

	static int channel = 0;

	public static void add(System.Object _log, int _channel = 0){

		// Calls whose channel differs from the static channel, which is 0, are dropped.
		if (channel != _channel) {
			return;
		}


		if (txtLog == null) {
			txtLog = GameObject.Find ("Canvas").transform.FindChild ("txtLog").GetComponent<Text> ();
			print (txtLog);
		}
		
		txtLog.text = _log.ToString();
		txtLog.transform.SetAsLastSibling ();

		log = log  + _log + "\n";

		print(_log);

		txtLog.gameObject.SetActive(true);
		
		timer = 1;

	}

	public static void newLog(System.Object _log, int _channel = 0){
		
		clear ();
		add (_log, _channel);

	}

	public static void clear(){

		log = string.Empty;

		if (txtLog == null) {
			txtLog = GameObject.Find ("Canvas").transform.FindChild ("txtLog").GetComponent<Text> ();
			print (txtLog);
		}
		
		txtLog.text = log;
		
		print ("debugManager : clear");
		
		txtLog.gameObject.SetActive(true);
		
		timer = 1;
	}


	void Update () {

		if(timer > 0){
			timer -= Time.deltaTime;
			if(timer <= 0){
				txtLog.gameObject.SetActive(false);
			}
		}

	}

}
