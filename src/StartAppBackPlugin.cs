using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		 
	    StartApp.StartAppWrapper.loadAd();

	}
	
	// Update is called once per frame
	void Update () 
    {

        // If onBackPressed returns false, Back quits the app; otherwise the ad wrapper handles it.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            //Pass name of gameObject in hierarchy which will recive error or success callback
            if (!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
            {
                exit();
            }
        }
	}

    private void exit()
    {
        Application.Quit();
    }
}
