/*
 * Maps menu button names to scene loads; "Play" also stores itself as MODE in PlayerPrefs, and
 * unrecognised names are only printed.
 */
using UnityEngine;
using System;

[Serializable]
public class MainMenuScript : MonoBehaviour
{
    public virtual void ButtonPress(string str)
    {
        if(str == "Play")
        {
			PlayerPrefs.SetString("MODE",str);
	    Application.LoadLevel("Main");
        }
        else if(str == "About")
	    	Application.LoadLevel("About");
	 	else if(str == "Store")
	 	 	Application.LoadLevel("Store");  
        else
            print(str);
    }
}
