using UnityEngine;
using System;

public class StartRace : MonoBehaviour {
		
    // вывод 3 секунд перед стартом гонки, начало гонки.
	
	float   Timer;
	DateTime currentTime;
	public UILabel text;
	bool TimerStart = true;
	
	// Use this for initialization
	void Start () 
	{
        Resources.UnloadUnusedAssets();
		currentTime = DateTime.Now;
	    // Game time is frozen during the countdown; wall-clock DateTime keeps counting while Time
	    // stands still.
	    Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Whole seconds only, so the label reads 3, 2, 1.
		Timer = (DateTime.Now - currentTime).Seconds;
		
		if (TimerStart)
		{
			text.text = (3 - Timer).ToString();
		
			// The countdown runs once; after this the label is cleared and it never shows again.
			if (Timer >= 3)
			{
				Time.timeScale = 1;
				TimerStart = false;		
				text.text = string.Empty;
			}
		  }
		
	}
}
