/*
 * Gives the object one random opaque colour at start, written to both _Color and _Color2 of its
 * material.
 */
using UnityEngine;

public class RandomColor : MonoBehaviour
{
	 byte r;
	 byte g;
	 byte b;
	
	void  Start()
	{
		r = (byte)Random.RandomRange(0,255);
		g = (byte)Random.RandomRange(0,255);
		b = (byte)Random.RandomRange(0,255);
		
        Color c = new Color32(r, g, b, 255);			
        gameObject.renderer.material.SetColor ("_Color", c);
		
        gameObject.renderer.material.SetColor ("_Color2", c);		
		
		
	}
	
	
	
}
