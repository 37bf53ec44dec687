/*
 * Slides objects in from the left one at a time, only while the matching Global flag is unset.
 * StartMoveFunck offsets them all; StartMove coroutines then chain by index until stepping past
 * the end finishes the sequence.
 */
using UnityEngine;
using System.Collections;

public class MoveObject : MonoBehaviour {
	
	public GameObject[] Objects;
	
    public Vector3[] transformObjects;
	
	public float speed;
	
	public float duraction;
	
	float time;
	
	int i;
	
	public bool Mainmenu;
	
#region BasicFunction
	
	void Start ()
	{
	    transformObjects = new Vector3[Objects.Length];
		
		if(Mainmenu)
		{
			if (!Global.mainMenuSlidIn)
		       StartMoveFunck();
		 }
		 else
		 {
			 if(!Global.otherMenuSlidIn)
			 	 StartMoveFunck();
		 }
	}
	
	public void ColiderOnOff(GameObject go, bool on)
    {
         go.GetComponent<BoxCollider>().enabled = on;
    }
	
#endregion	
	
	
	public void StartMoveFunck()
	{
		for (int i = 0; i < Objects.Length; i++) 
		{
			transformObjects[i] = Objects[i].transform.position;
			   
				  // The offset is speed*duraction: with 10 and 0.5, each object starts 5 units
				  // left.
				  Objects[i].transform.position -= 
			           new Vector3(speed*duraction,0,0);
					   
			     ColiderOnOff(Objects[i],false);			  
		}
		
		StartCoroutine(StartMove(Objects[i]));
	}
	
	IEnumerator StartMove(GameObject go)
	{
	  while (duraction > time)
		{
			time+=Time.deltaTime;
		    go.transform.position +=
		         new Vector3(speed*Time.deltaTime,0,0);			   
		     yield return null;	
     	}
		
		
		time = 0;
		
		try
        {
		   Objects[i].transform.position = transformObjects[i];
		   // Snaps back to the saved spot; past the last object the indexing throws, and the catch
		   // re-enables colliders and sets the flag.
		   StartCoroutine(StartMove(Objects[i+=1]));
		}
		catch
		{
			i = 0;
			StopAllCoroutines();
			foreach (GameObject obj in Objects) 
			{
			      ColiderOnOff(obj,true);
		    }	
			
			if(Mainmenu)
			{
				Global.mainMenuSlidIn = true;
			}
			else{
				Global.otherMenuSlidIn = true;
			}				
		}
	}	
}
