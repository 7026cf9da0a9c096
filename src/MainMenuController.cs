using UnityEngine;

public class MainMenuController: MonoBehaviour
{
		public GameObject exitmenu;
		public Camera hudcamera;
		void Start ()
		{
			// Start sets MusicValue to 1 each time this scene loads, so the music toggle below
			// always begins from 1 here.
			PlayerPrefs.SetInt("MusicValue",1);
			
		}
			
		void Update() 
		{
				// GetKeyDown is true only on the frame Escape goes down, so one press asks one ad.
				if(Input.GetKeyDown(KeyCode.Escape))
				{
				AdsManager.ShowAdMobInterstitial();
						exitmenu.SetActive(true);
			
				}
			 if (Input.GetMouseButtonUp(0))
			{ 
			RaycastHit hit;
			// The ray runs from the hud camera through the mouse position on release, so the
			// buttons are found by their collider tags. Choosing no reloads the MainMenu scene,
			// which also hides the exit menu.
			Ray ray = hudcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)) 
				{

					if (hit.collider.tag == "yesbutton")
					{
						Application.Quit();
					}
					if (hit.collider.tag == "nobutton")
					{
						Application.LoadLevel("MainMenu");
					}
				}

			}

			// A second raycast on the same release handles the main menu's tags.
			if (Input.GetMouseButtonUp(0))
			{ 
			RaycastHit hit;
			Ray ray = hudcamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit)) 
				{
				Debug.Log ("moreappsbutton = "+ hit.collider.tag);
					if (hit.collider.tag == "playbutton")
					{
						Application.LoadLevel("LevelSelection");
					}
					if (hit.collider.tag == "rateusbutton")
					{
						Application.OpenURL("market://details?id=com.northwind.angry.bull.run.simulator3d");
					}
					if (hit.collider.tag == "moreappsbutton")
					{
					Debug.Log ("moreappsbutton");
						Application.OpenURL("market://search?q=pub:Northwind Apps");
					}
					if (hit.collider.tag == "music")
					{
						// A click flips MusicValue between 0 and 1, and the Leadbolt interstitial
						// shows only when it goes from 0 to 1.
						if(PlayerPrefs.GetInt("MusicValue") == 0)
						{
							AdsManager.ShowLeadboltInterstitial();
							PlayerPrefs.SetInt("MusicValue",1);
						}
						else
						{
							PlayerPrefs.SetInt("MusicValue",0);
						}					
					}					
				}
			}			
		}


}
