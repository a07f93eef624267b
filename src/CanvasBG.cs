using UnityEngine;

public class CanvasBG : MonoBehaviour {

        static bool createdBg = false;

        void Awake()
        {
		// The first copy persists across scene loads; later copies destroy themselves.
		DontDestroyOnLoad (this);
		if (!createdBg)
		{
				
				DontDestroyOnLoad (gameObject);
				createdBg = true;
			
		}
		else
		{
				Destroy (gameObject);
		};
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
