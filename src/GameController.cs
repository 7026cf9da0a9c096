/*
 * Runs the in-game HUD. It raises the score by one per frame while the game is neither paused nor
 * over, counts kills, and handles HUD buttons by raycasting on mouse release. It also shows the
 * game-over panel. OnEnable subscribes to EventBroadcaster's enemy events and OnDisable removes
 * them, so kills and deaths reported by BullCollisionScript reach KillEnemyText and GameOver. The
 * high score persists in PlayerPrefs under "HighScore".
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	public GameObject[] positions;
	public GameObject[] civillians;
	public TextMesh killtext;
	public GameObject Bull;
	public int killscore=0;
	public TextMesh scoretext;
	public GameObject gameover;
	public Camera hudcamera;
	public float score=0;
	public GameObject newtag;
	public TextMesh gameovertextkill;
	public TextMesh gameoverhighscore;
	public TextMesh highscore;
	public GameObject rightbutton;
	public GameObject leftbutton;
	public GameObject pausedialogue;
	public TextMesh gameoverscore;
	/// <summary>
	/// Cycles 0→1→2→0 to pick which interstitial shows at each 30th kill.
	/// </summary>
	private int adType;
	// Use this for initialization
	void Start () {
		newtag.SetActive(false);
		// GetFloat returns 0 when no high score is saved yet.
		highscore.text = "" +PlayerPrefs.GetFloat("HighScore");
		// The pause and game-over flags are static and outlive a scene reload, so they are reset here.
		Constants.isGamePaused=false;
		Constants.isGameOver=false;
		adType=0;
	}
	
	void OnEnable() {
		EventBroadcaster.GenerateEnemyMsg += new EventBroadcaster.EventAction(GenerateEnemies);
		EventBroadcaster.EnemyKilledMsg +=	new EventBroadcaster.EventAction(KillEnemyText);
		EventBroadcaster.PlayerKilledMsg +=	new EventBroadcaster.EventAction(GameOver);
	}
	void OnDisable() {
		// Removing a new delegate instance still works because delegates compare equal by target
		// and method.
		EventBroadcaster.GenerateEnemyMsg -= new EventBroadcaster.EventAction(GenerateEnemies);
		EventBroadcaster.EnemyKilledMsg -=	 new EventBroadcaster.EventAction(KillEnemyText);
		EventBroadcaster.PlayerKilledMsg -= new EventBroadcaster.EventAction(GameOver);
	}
	// Update is called once per frame
	void Update () {
		if(!Constants.isGameOver&&!Constants.isGamePaused){
			// Counting per frame ties the score to frame rate, so one minute at 60 fps gives 3600.
			score=score+1;
			scoretext.text = ""+score;
		}
		if(Input.GetMouseButtonUp(0)){
			RaycastHit hit;
			Ray ray = hudcamera.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast (ray, out hit)){
				if(hit.collider.tag=="restartbutton"){
					// The reload runs Start again, which clears the static pause and game-over
					// flags.
					Application.LoadLevel(Application.loadedLevel);
				}
				if(hit.collider.tag=="mainmenubutton"){
					Application.LoadLevel("MainMenu");
				}
				if(hit.collider.tag=="nextbutton"){
				
				}
				if(hit.collider.tag=="resumebutton"){
					pausedialogue.SetActive(false);			
					Constants.isGamePaused=false;
				}
				if(hit.collider.tag=="jumpbutton"){
					
				}
				if(hit.collider.tag=="pausebutton"){
					AdsManager.ShowHeyzapInterstitial();
					pausedialogue.SetActive(true);
					Constants.isGamePaused=true;
				}
			}
		}
	}
	public void KillEnemyText(){
		killscore=killscore+1;
		killtext.text=""+killscore;
		// Kills 30, 60 and 90 show the three interstitials in turn; at 150 this block and the
		// 50-kill block both fire.
		if(killscore % 30 == 0 && killscore > 0){
			if(adType == 0){
				AdsManager.ShowAdMobInterstitial();
				adType = 1;
			}
			
			else if(adType == 1){
				AdsManager.ShowChartboostInterstitial();
				adType = 2;
			}
			
			else if(adType == 2){
				AdsManager.ShowHeyzapInterstitial();
				adType = 0;
			}
		}
		if(killscore % 50 == 0 && killscore > 0){
			AdsManager.ShowChartboostInterstitial();
		}
	}
	public void GenerateEnemies(){

	}
	public void GameOver(){
		AdsManager.ShowChartboostInterstitial();
		gameover.SetActive(true);
		gameovertextkill.text=""+killscore;
		leftbutton.SetActive(false);
		rightbutton.SetActive(false);
		// The high score changes only when this score is strictly greater.
		if(score>PlayerPrefs.GetFloat("HighScore")){
			PlayerPrefs.SetFloat("HighScore",score);
			highscore.text="" + PlayerPrefs.GetFloat("HighScore");
			newtag.SetActive(true);
		}
		gameoverscore.text = ""+score;
		// The default applies only when the key is absent; otherwise the saved value is shown.
		gameoverhighscore.text = "" +PlayerPrefs.GetFloat("HighScore",score);
	}
}
