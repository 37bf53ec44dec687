// Stand-in for NGUI's UILabel, the HUD text of the scripts: a MonoBehaviour that holds its text.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}
