/*
 * Keeps both players' hit points in static fields, which the control scripts lower through Damage1
 * and Damage2, and draws the HUD each GUI pass. The HUD shows labels, controls, health and a
 * restart button. Restart refills both counters and sends RestartGame to the objects tagged
 * Player1 and Player2, so those tags must exist when Start runs.
 */
using UnityEngine;

public class Hudscript : MonoBehaviour {
	/// <summary>
	/// Nothing clamps these counters, so hits taken after zero push them negative.
	/// </summary>
	static public int P1HP = 10;
	static public int P2HP = 10;

	//layout stuff
	public GUISkin layout;

	//gameobjects
	GameObject p1;
	GameObject p2;

	void Start () {
		p1 = GameObject.FindGameObjectWithTag("Player1");
		p2 = GameObject.FindGameObjectWithTag("Player2");
	}
	
	void Update () {
	}

	static public void Damage1(){
		P1HP--;
	}

	static public void Damage2(){
		P2HP--;
	}

	//GUI stuff
	void OnGUI(){
		GUI.skin = layout;

		//Names of what they are
		GUI.Label(new Rect(10, 9, 100, 100),"P1");
		// Right-side labels are offset from Screen.width so they follow the screen edge.
		GUI.Label(new Rect(Screen.width - 30, 9, 100, 100), "P2");

		GUI.Label(new Rect(Screen.width - 40, 30, 100, 100), "Move:");
		GUI.Label(new Rect(Screen.width - 40, 40, 100, 100), "W/S");

		GUI.Label(new Rect(Screen.width - 40, 50, 100, 100), "Brake:");
		GUI.Label(new Rect(Screen.width - 40, 60, 100, 100), "A");

		GUI.Label(new Rect(Screen.width - 40, 70, 100, 100), "Attack:");
		GUI.Label(new Rect(Screen.width - 40, 80, 100, 100), "L Ctrl");

		GUI.Label(new Rect(0, 30, 100, 100), "Move:");
		GUI.Label(new Rect(0, 40, 100, 100), "Up/Down");

		GUI.Label(new Rect(0, 50, 100, 100), "Brake:");
		GUI.Label(new Rect(0, 60, 100, 100), "Left");

		GUI.Label(new Rect(0, 70, 100, 100), "Attack:");
		GUI.Label(new Rect(0, 80, 100, 100), "R Ctrl");




		// Displays health
		GUI.Label(new Rect(10, 20,100,100),""+P1HP);
		GUI.Label(new Rect(Screen.width - 30,20, 100,100),""+P2HP);


		if(GUI.Button(new Rect(0,Screen.height - 23, 80, 23), "RESTART")){
			P1HP = 10;
			P2HP = 10;
			// With RequireReceiver, Unity logs an error if no component on the object has a
			// RestartGame method.
			p1.SendMessage("RestartGame",0.5f,SendMessageOptions.RequireReceiver);
			p2.SendMessage("RestartGame",0.5f,SendMessageOptions.RequireReceiver);
		}

		// Uses <= because health can fall below zero.
		if(P1HP <= 0){
			GUI.Label(new Rect(Screen.width/2 -150,200, 2000,1000), "PLAYER TWO WINS");
		}
		if(P2HP <= 0){
			GUI.Label(new Rect(Screen.width/2 -150,200, 2000,1000), "PLAYER ONE WINS");
		}
	}
}
