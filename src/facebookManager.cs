using UnityEngine;

public class facebookManager : MonoBehaviour {

	public bool IsLoggedIn;
	// Static singleton instance
	private static facebookManager _instance;
	
	/// Static singleton property
	public static facebookManager Instance
	{
		get
		{
			// Instantiate manager if haven't
			if( _instance == null )
			{
				// The new object's Awake assigns _instance, so it is non-null on return.
				new GameObject("FBManager",typeof(facebookManager));

			}
			return _instance;
		}
	}

	void Awake()
	{
		// Each newly awoken instance replaces the previous one, and DontDestroyOnLoad keeps it
		// across scene loads.
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
		Debug.Log(IsLoggedIn);

	}
	// Use this for initialization
	void Start () {
	
	}
	

}
