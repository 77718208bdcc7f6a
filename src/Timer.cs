/*
 * Writes the local clock as day/month/year hour:minute:second each frame, without zero padding, so
 * 9:05:07 shows as 9:5:7.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
	public GUIText ClockText;
	private System.DateTime dt;

	void Update () {
		    int d = System.DateTime.Now.Day;
			int m = System.DateTime.Now.Month;
			int y = System.DateTime.Now.Year;
			int h = System.DateTime.Now.Hour;
	   		int mi = System.DateTime.Now.Minute;
			int s = System.DateTime.Now.Second;
		
		  ClockText.text = d + "/" +m+ "/" +y+ " " + h + ":" + mi + ":"+s;
	}
 }
