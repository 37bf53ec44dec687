/*
 * Static state shared between scripts: menu slide-in flags and a current colour.
 */
using UnityEngine;

public class Global
{
	public static bool mainMenuSlidIn = false;
	public static bool otherMenuSlidIn = false;
	
	public static Color32 currentColor = Color.white;
	
}
