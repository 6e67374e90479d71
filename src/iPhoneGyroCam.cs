/*
 * Handles per-frame input for the game scene. It averages an FPS figure, turns mouse or Jump input
 * and taps on 2D buttons seen by "RadarCamera" into btnFire and menu actions, and aims endPoint
 * along the pointer's ray. Menu actions drive pausing, the bonus-ad prompt, weapon and review
 * confirmations and the sound toggle, and confirmMessage records which prompt "Yes" or "No"
 * answers. Start must run before Update because it resolves zg and cam.
 */
using UnityEngine;
using System;


[Serializable]
public class iPhoneGyroCam : MonoBehaviour
{
    private bool gyroBool;
    private Gyroscope gyro;
    private Quaternion rotFix;
    public static iPhoneGyroCam i;

    private int soundOn;
    public GameObject mainPause;
    public GameObject messagePause;

    /// <summary>
    /// Counts held frames of fire input, capped at 2: it is 1 on the first held frame, 2 after
    /// that, and 0 when released or blocked.
    /// </summary>
    public static int btnFire;
    private string clickStarted = "";
    private ButtonScript lastButton;
    private Camera cam;
    private zombieguns zg;
    private AudioListener al;
    private bool didClick;
    private bool click;
    private string fps;
    private float rotX;
    private float rotY;
    public LayerMask layerMask;
    public Camera weaponCamera;
    public Transform endPoint;
    /// <summary>
    /// Holds the prompt last shown by SetPauseMessage, such as "QUIT", "BONUS" or "EQUIP:2", which
    /// the Yes and No actions read.
    /// </summary>
    private string confirmMessage = "";
    private string selectedBonus = "";
    private float updateInterval = 0.5f;
    private float accum = 0f;// FPS accumulated over the interval
    private int frames = 0;// Frames drawn over the interval
    private float timeleft;// Left time for current interval
    
    public virtual void Start()
    {
        i = GetComponent(typeof(iPhoneGyroCam)) as iPhoneGyroCam;       
        
        timeleft = updateInterval;
        InitButtonControls();
        
        al = Camera.main.GetComponent(typeof(AudioListener)) as AudioListener;
        AudioListener.pause = false;
        
        soundOn = PlayerPrefs.GetInt("SoundOn",1);
        UpdateSound();
    }
    
    public virtual void Update()
    {
	// Order matters: UpdateButtons settles btnFire before UpdateCameraTouch reads it.
	UpdateFPS();
	UpdateButtons();
	UpdateRotation();
    }

    public virtual void UpdateRotation()
    {
		// Aiming is skipped while time is scaled or paused and whenever
		// DirectorScript.ds.inControl is false.
		if(Time.timeScale != 1 || !DirectorScript.ds.inControl) return;
		
		UpdateCameraTouch();
    }
    public virtual void InitButtonControls()
    {
	zg = GameObject.Find("Guns").GetComponent(typeof(zombieguns)) as zombieguns;
	cam = GameObject.Find("RadarCamera").GetComponent(typeof(Camera)) as Camera;
    }

    public virtual void UpdateCameraTouch()
    {
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray();
		bool didTouch = false;
		Vector3 point = new Vector3();
		Vector2 touchPosition = new Vector2();
		
		// While zg.reloadStarted is set, the aim is forced to the screen centre.
		if(!zg.reloadStarted)
			touchPosition = Input.mousePosition;
		else
			touchPosition = new Vector2(Screen.width / 2, Screen.height / 2);
		// Clamping keeps the aim out of the top third of the screen; y 900 on a 1080-high screen
		// becomes 720.
		touchPosition.y = Mathf.Clamp(touchPosition.y, 0, Screen.height * 2f/3f);
		
		ray = Camera.main.ScreenPointToRay(touchPosition);
		
		if(Physics.Raycast(ray, out hit, 300, layerMask))
			{
				point = hit.point;
			}
			else
			{
				// With no hit within 300 units, the aim falls back to a point 300 units along the
				// ray.
				point = ray.origin + ray.direction * 300;
			}
		
		// endPoint moves only while firing or reloading, and always to a point 120 units from the
		// camera along the aim direction.
		if(btnFire != 0 || zg.reloadStarted)
		endPoint.position = (point - Camera.main.transform.position).normalized * 120 + Camera.main.transform.position;
    }

    public virtual void UpdateButtons()
    {
	if(Time.timeScale == 0)
		ZeroInput();
	else
		if(Input.GetButton("Jump") || Input.GetMouseButton(0))
			btnFire = Mathf.Clamp(btnFire+1,0,2);
		else
			btnFire = 0;
	
	// Button handling and the reload check run after the fire count, so either can still cancel it
	// this frame.
	CheckGUIButtonPresses();
	
	if(zg.reloadStarted) btnFire = 0;
    }
    
    public static void ZeroInput()
    {
	btnFire = 0;
    }

    private void CheckGUIButtonPresses()
    {
		bool click = true;
		if(Input.GetMouseButton(0))
		{
		
		    RaycastHit2D hit = Physics2D.Raycast(cam.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
		    
		    // On press, the touched collider's name is remembered and its button highlighted;
		    // while the button is held, the highlight follows whether the pointer is still over
		    // that same collider.
		    if(Input.GetMouseButtonDown(0))
		    {
			if(hit.collider != null)
			{
			   clickStarted = hit.collider.name;
			   lastButton = hit.transform.gameObject.GetComponent(typeof(ButtonScript)) as ButtonScript;
			   lastButton.highlight = true;
			}
		    }
		    else
		    {
			if(hit.collider != null)
			{
			    if(lastButton != null)
				{
					if(hit.collider.name != clickStarted)
						lastButton.highlight = false;
					else
						lastButton.highlight = true;
				}
			}
			else if(lastButton != null)
				lastButton.highlight = false;
		    }
		}
		else
		{
			// On release, the action fires only if the button is still highlighted, so dragging
			// off a button cancels it; the press state is then reset.
			if(lastButton != null && lastButton.highlight == click && clickStarted != string.Empty)
				DoAction(clickStarted);
			
		    clickStarted = string.Empty;

		    if(lastButton != null)
				{
					lastButton.highlight = false;
					lastButton = null;
				}
		}
	
		// While a button press is in progress, or DirectorScript.ds.inControl is false, fire input
		// is cleared so taps on buttons never count as firing.
		if(clickStarted != string.Empty || !DirectorScript.ds.inControl)
			ZeroInput();
				
				
    }

    private void DoAction(string action)
    {
		
		// While play runs in control, only "Pause" is handled; every other action needs the game
		// paused or out of control.
		if(Time.timeScale != 0 && DirectorScript.ds.inControl)
		{
			if(action == "Pause")
			{
				// Pause is ignored during the first second after the level loads.
				if(Time.timeSinceLevelLoad > 1)
				{
				    Time.timeScale = 0;
				    BestScoreScript.bs.UpdateValues(DirectorScript.ds.zombieScore,DirectorScript.ds.zombiesKilled,DirectorScript.ds.zombiesKilledThisRound);
				    GameObject.Find("PauseMenu").transform.localPosition = new Vector3(0,GameObject.Find("PauseMenu").transform.localPosition.y,GameObject.Find("PauseMenu").transform.localPosition.z);
				    AudioListener.pause = true;
				}
			}
		}
		else if(action == "Continue"){
			// Out of control with an ad ready, Continue first offers the bonus prompt instead of
			// restarting.
			if(MPC.AdAvailable() && !DirectorScript.ds.inControl)
				SetPauseMessage("BONUS");
			else
			{
				Time.timeScale = 1;
				if(!DirectorScript.ds.inControl)
					Application.LoadLevel("Main");
	
				GameObject.Find("PauseMenu").transform.localPosition = new Vector3(3000,GameObject.Find("PauseMenu").transform.localPosition.y,GameObject.Find("PauseMenu").transform.localPosition.z);
				AudioListener.pause = false;
			}
	    }
		else if(action == "ChangeWeapons"){
			// Out of control, ChangeWeapons goes straight to the Store; during play it first asks
			// for confirmation with "QUIT".
			if(!DirectorScript.ds.inControl)
			{
				Time.timeScale = 1;
            	Application.LoadLevel("Store");
			}
			else
				SetPauseMessage("QUIT");
	    }
	    else if(action == "GM")
	    {
		// Toggles DirectorScript.ds.invincible and flips the "GM" button label between ON and OFF.
		DirectorScript.ds.invincible = !DirectorScript.ds.invincible;
		if((GameObject.Find("GM").GetComponent(typeof(ButtonScript)) as ButtonScript).text.Contains("OFF"))
		    (GameObject.Find("GM").GetComponent(typeof(ButtonScript)) as ButtonScript).text = "GM: ON";
		else
		    (GameObject.Find("GM").GetComponent(typeof(ButtonScript)) as ButtonScript).text = "GM: OFF";
		(GameObject.Find("GM").GetComponent(typeof(ButtonScript)) as ButtonScript).UpdateText();
	    }
	    else if(action == "Sound")
	    {
		if(soundOn == 1)
			soundOn = 0; 
		else
			soundOn = 1;
		
		PlayerPrefs.SetInt("SoundOn",soundOn);
		
		UpdateSound();
	    }
	    else if(action == "Score")
	     MPC.SocialShowLeaderboard();
	    else if(action == "Yes")
	    {
		if(confirmMessage == "QUIT")
		{
		    Time.timeScale = 1;
		    Application.LoadLevel("Store");
		}
		else if(confirmMessage == "REVIEW")
		{
		    Application.OpenURL("itms-apps://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=APP_STORE_ID");
		    confirmMessage = "";
		    mainPause.SetActive(true);
		    messagePause.SetActive(false);
		}
		else if(confirmMessage.StartsWith("EQUIP:"))
		{
			string id = confirmMessage.Replace("EQUIP:","");
			int parsedID;
			// A non-numeric id leaves CurrentWeapon unchanged, but the Store still loads;
			// "EQUIP:2" stores 2.
			if(int.TryParse(id,out parsedID))
				PlayerPrefs.SetInt("CurrentWeapon",parsedID);
			
			Time.timeScale = 1;
		    Application.LoadLevel("Store");
		}
		else if(confirmMessage.StartsWith("BONUS")){
			MPC.AdShow();
		}
	    }
	    else if(action == "No")
	    {
	    	// Declining the bonus clears BONUS and restarts "Main"; any other prompt just returns
	    	// to the main pause panel.
	    	if(confirmMessage.StartsWith("BONUS"))
	        {
	        	Time.timeScale = 1;
				PlayerPrefs.SetInt("BONUS",0);
				Application.LoadLevel("Main");
	        }
            else
            {
			mainPause.SetActive(true);
			messagePause.SetActive(false);
			confirmMessage = "";
            }
	    }
    }

    private void UpdateSound()
    {
		Material mat = GameObject.Find("Speaker").GetComponent<Renderer>().material;
		// The speaker texture is offset by 0 or by half its width to show the on or off image, and
		// the listener volume follows.
		if(soundOn == 1)
		{
			Vector2 offset = mat.mainTextureOffset;
			offset.x = 0f;
			mat.mainTextureOffset = offset;
			AudioListener.volume = 1;
		}
		else
		{
			Vector2 offset = mat.mainTextureOffset;
			offset.x = 0.5f;
			mat.mainTextureOffset = offset;
			AudioListener.volume = 0;
		}
    }
    
    public virtual void SetPauseMessage(string str){
    	messagePause.SetActive(true);
	mainPause.SetActive(false);
	if(str.StartsWith("EQUIP:")){
		(GameObject.Find("MessageBlock").GetComponent(typeof(TextMesh)) as TextMesh).text = "WEAPON UNLOCKED!!\n\nDo you want to equip the\n";
		string weaponStr = str.Replace("EQUIP:","");
		if(weaponStr == "1")
			(GameObject.Find("MessageBlock").GetComponent(typeof(TextMesh)) as TextMesh).text += "MAS-36 Rifle?";
		else if(weaponStr == "2")
			(GameObject.Find("MessageBlock").GetComponent(typeof(TextMesh)) as TextMesh).text += "FN FAL Battle Rifle?";
		else if(weaponStr == "3")
			(GameObject.Find("MessageBlock").GetComponent(typeof(TextMesh)) as TextMesh).text += "SPAS-12 Shotgun?";

	}
	else if(str == "BONUS")
	{
		// The bonus is picked at random and stored at once: above 66 gives BONUS 1, above 33 gives
		// 2, and otherwise 3, so a roll of 50 gives 2.
		float rnd = UnityEngine.Random.RandomRange(0f,100f);
		if(rnd > 66){
			PlayerPrefs.SetInt("BONUS",1);
			selectedBonus = "Double Health";
		}
		else if(rnd > 33){
			PlayerPrefs.SetInt("BONUS",2);
			selectedBonus = "Double Ammo";
		}
		else {
			PlayerPrefs.SetInt("BONUS",3);
			selectedBonus = "250 Extra Points";
		}
		(GameObject.Find("MessageBlock").GetComponent(typeof(TextMesh)) as TextMesh).text = "Bonus: Earn \n" + selectedBonus + "\nnext round?";
	}
	else if(str == "REVIEW")
		(GameObject.Find("MessageBlock").GetComponent(typeof(TextMesh)) as TextMesh).text = "If you enjoy playing\nKill More Zombies,\nplease show your support\n with a 5 star review.";
	else if(str == "QUIT")
		(GameObject.Find("MessageBlock").GetComponent(typeof(TextMesh)) as TextMesh).text = "Do you want to quit\nthis round and\nchange weapons?";

	confirmMessage = str;
    }

  	public virtual void UpdateFPS()
    {
        // A paused frame has no time to count.
        if(Time.deltaTime == 0) return;
        timeleft -= Time.deltaTime;
        // Sums the instantaneous frame rate scaled by timeScale; at timeScale 1 and 0.02 seconds
        // per frame, each frame adds 50.
        accum += (Time.timeScale/Time.deltaTime);
        ++frames;
       
        // Interval ended - update GUI text and start new interval
        if( timeleft <= 0.0 )
        {
            // display two fractional digits (f2 format)
            fps = (accum/frames).ToString("f2");  
            // Each 0.5 second window starts afresh; 25 frames that each add 50 average to 50.00.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }

    public void OnGUI()
    {
        // The FPS readout is drawn only while DirectorScript.ds.invincible is set.
        if(DirectorScript.ds.invincible)
    	GUILayout.Label("\n\n\n\n\n\n\n\n\n\n\n\n\n" + "FPS: " + fps);
    }
}
