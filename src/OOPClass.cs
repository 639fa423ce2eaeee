/*
 * Abstract base with two hooks and a virtual connection check that logs and returns true;
 * childClass leaves the hooks empty.
 */
using UnityEngine;
using System;
using GooglePlayGames.BasicApi.Multiplayer;

public abstract class OOPClass {
	public abstract void onAppear(int value);
	public abstract void ondisAppear(float value);
	//virtual Implementaion
	public virtual bool onconnectionAvailable() {
		Debug.Log ("Hi i am from virtual method");
		return true;
	}
}
[System.Serializable]
public class childClass: OOPClass {
	public override void onAppear(int value) {
	}
	public override void ondisAppear(float value) {
	}
	//overriden mehtod
	public override bool onconnectionAvailable() {
		// Calling base first means both log lines appear.
		base.onconnectionAvailable ();
		Debug.Log ("i override virtual mehtod  i don need virtual implementation");
		return true;
	}
}
