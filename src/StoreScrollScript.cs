using UnityEngine;

public class StoreScrollScript : MonoBehaviour {

	public Transform[] weapons;
	TextMesh weapon;
	TextMesh description;
	public GameObject background;
	
	TextMesh price;
	
	int zombiesKilled;
	
	public GameObject playButton;
	
	public GameObject locked;
	
	float lastPoint;
	float lastPosition;
	float velocity;
	float slowdown = 2.0f;
	int nearestPoint = -1;
	
	int currentEq = -1;
	
	int spacing = 250;
	public virtual void Start () {
		weapon = GameObject.Find("Title").GetComponent<TextMesh>();
		description = GameObject.Find("Description").GetComponent<TextMesh>();
		
		 price = GameObject.Find("Price").GetComponent<TextMesh>();
		//Sets the Desription Weapons in front of you.
		lastPoint = weapons[PlayerPrefs.GetInt("CurrentWeapon", 0)].position.y;
		
		Vector3 pos = background.transform.position;
		pos.y = lastPoint;
		background.transform.position = pos;
		
		zombiesKilled = PlayerPrefs.GetInt("ZombiesKilled", 0);
		
	}

	// Update is called once per frame
	public virtual void Update () {
		
		//mouse held over a weapon:
		if (Input.GetMouseButton(0)) {
			// A zero-direction ray works as a point test at the cursor.
			var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			if (hit.collider != null) {
				if (hit.collider.name == "WeaponTop") {
					lastPoint = hit.point.y;
					Vector3 pos = background.transform.position;
					pos.y = lastPoint;
					background.transform.position = pos;
					UpdateDescription();
				}
			}
		}
		else{UpdateDescription();}
		
	}
	
	private void UpdateDescription(){
		int n = GetNearestPoint();
		DisplayWeapon(n);
		
		//Aligns the background with the current rifle.
		Vector3 pos = background.transform.position;
		// The background settles on the weapon's exact height, not the drag point.
		pos.y = weapons[n].position.y;
		background.transform.position = pos;
	}

	private int GetNearestPoint(){
		float distance = Mathf.Abs(weapons[0].position.y - lastPoint);
		int chosen = 0;
		for (int i = 0; i < weapons.Length; i ++)
		{
			// Strict less-than keeps the lowest index when two weapons are equally near.
			if (Mathf.Abs(weapons[i].position.y - lastPoint) < distance) {
				distance = (Mathf.Abs(weapons[i].position.y - lastPoint));
				chosen = i;
				
			}
		}
		
		return chosen;
	}
	
	//Displays the current weapon in a more user-friendly manner.
	//This function sets the name, description, and price of the weapon.
	private void DisplayWeapon(int w){
		//Get the name from the array of guns, and set the title.
		if (w == 0){
        weapon.text = "M1911 Pistol";
        description.text = "A single-action semi-automatic\npistol.  Standard-issue sidearm for\nUS Armed forces from 1911 to 1985.\n\nA reliable companion for the\nzombie apocalypse.";
		}
		else if (w == 1){
        weapon.text = "MAS-36 Rifle";
        description.text = "A military bolt action rifle.  First\nused by France in 1936.\n\nOne shot kills.";
		}
		else if (w == 2){
        weapon.text = "FN FAL Battle Rifle";
        description.text = "A self-loading, selective fire battle\nrifle.  First used by Belgium in 1954\nand still used today.\n\nMow down legions of zombies.";
		}
		else if (w == 3){
        weapon.text = "SPAS-12 Shotgun";
        description.text = "A semi-automatic combat\nshotgun.  Produced in Italy from\n1979 to 2000.\n\nGreat fun!";
		
		}
		
		//generate the price
		
		SetPrice(w);
		
		
		
		//Sets the current weapon.
		PlayerPrefs.SetInt("CurrentWeapon", w);
		
	}
	
	private void SetPrice(int w){
		 // Unlock cost grows with the square of the index: weapon 0 is free, 1 needs 250, 2 needs
		 // 1000, 3 needs 2250 kills.
		 int toReach = ((w*w)*250) - zombiesKilled; //Determine how many more zombies you have to kill to buy the weapon.
         if (toReach > 0) {
		 price.text = "LOCKED - KILL " + (toReach).ToString() + " MORE ZOMBIES";
         playButton.name = "LOCKED";
			locked.SetActive(true);
		
			playButton.GetComponent<ButtonScript>().text =  "LOCKED";
			playButton.GetComponent<ButtonScript>().UpdateText();
          } else {
            price.text = ""; //No price
             // Named for MainMenuScript.ButtonPress, which the button calls with its name.
             playButton.name = "Play";
				locked.SetActive(false);
			 
			 			playButton.GetComponent<ButtonScript>().text =  "PLAY";
			playButton.GetComponent<ButtonScript>().UpdateText();
          }
	}
}
