/*
 * Awake registers the static instance, may quit the app based on a date, and turns the two cheat
 * objects on or off from inspector flags.
 */
using UnityEngine;

public class CheatManager : MonoBehaviour {

	public static CheatManager instance;

	[SerializeField] string dDay;

	[SerializeField] GameObject goResetCheat;
	[SerializeField] GameObject goDiaCheat;

	[SerializeField] bool isAdjustDDay;
	[SerializeField] bool isAdjustResetCheat;
	[SerializeField] bool isAdjustDiaCheat;

	void Awake () {

		instance = this;

		if(isAdjustDDay){
			var _dDay = System.DateTime.Parse(dDay) - System.DateTime.Today;
			var _dDay2 = _dDay.Days;
			// The difference is zero on dDay itself, so the app quits only from the following day
			// on.
			if(_dDay2 < 0){
				Application.Quit();
			}
		}

		goResetCheat.SetActive(isAdjustResetCheat);
		goDiaCheat.SetActive(isAdjustDiaCheat);
	}
}
