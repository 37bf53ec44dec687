/*
 * Sets up a race from the saved TypeOfRace preference: spawns random bot cars and sets the lap
 * count on the MainCar's LapTable. Types 0 and 1 spawn three bots, type 2 one bot and type 3 none;
 * other values change nothing.
 */
using UnityEngine;

public class TypeOfRace : MonoBehaviour {
	
	
	public GameObject[] botPos;
	
	string[] carName;
	
	public int typeOfRAce;
	
	public GameObject path1,path2;
	
	public LapTable LTable;
	
	// Use this for initialization
	void Start () 
	{
		LTable = GameObject.Find("MainCar").GetComponent<LapTable>();		
		carName = new string[] {"GelikAI","RangeAI","HummerAI","q7AI","x5AI"};		
		typeOfRAce = PlayerPrefs.GetInt("TypeOfRace");
		    
			switch(typeOfRAce)
			{
				case 0:
				   RandomBots(3);
				   LTable.LapValue = 4;
				break;
				case 1:
				   RandomBots(3);
				   LTable.LapValue = 3;
				break;
				case 2:
				   RandomBots(1);
				   LTable.LapValue = 3;
				break;
				case 3:
				   LTable.LapValue = 5;
				break;
				   
				
			}
		    
	}
	
	
	//Instantiate bot cars on race
	void  RandomBots(int numb)
	{
		for(int i = 0; i < numb; i++)
		{
		string botName  = carName[Random.RandomRange(0,carName.Length)];
		// Each bot is placed 15 units further along x and z, so bot 2 lands at (180, 40, 410).
		botPos[i]		= ((GameObject)Instantiate(Resources.Load(botName),
				     new Vector3(150+(15*i),40,380+(15*i))
					 ,Quaternion.Euler(new Vector3(0,-35,0))));
		botPos[i].GetComponent<LapSystemScript>().checkSystem	=	path2.transform;
		botPos[i].GetComponent<AICarScripts>().Track	=	path1.transform;
		}
	}
	
}
