/*
 * Drives the main menu scene with immediate-mode GUI laid out on a fixed 1280x800 canvas that is
 * scaled to the real screen. Three flags, help, quit and mode, are tested in that order in OnGUI
 * to pick the panel drawn, and Update lets Android's back key close the mode panel or toggle the
 * quit dialog. The PlayerPrefs keys "music" and "sound" hold 0 for on, and each click sound is
 * guarded by the "sound" key. Choosing a game mode stores its name in Global.CURRENT_MODE, shows
 * the loader object and loads the Play_Game scene.
 */
using UnityEngine;

[System.Serializable]
public class Main_Menu : MonoBehaviour {
	
	/// <summary>
	/// Design resolution, set in Start; OnGUI divides the screen size by these to get its scale.
	/// </summary>
	private float native_width;
	private float native_height;
	/// <summary>
	/// Loader object, hidden in Start and shown once a mode is chosen.
	/// </summary>
	public GameObject loder ;
	private Vector2 scrollPosition = Vector2.zero;
	public GUIStyle btnTimeAttack ;
	public GUIStyle btnTargetMode ;
	public GUIStyle btnRandomMode ;
	public GUIStyle btnQuit;
	public GUIStyle btnQuit2;
	public GUIStyle btnPlay ;
	public GUIStyle btnHelp ;
	public GUIStyle btnSound ;
	public GUIStyle btnMusic ;
	public GUIStyle btnSound_off ;
	public GUIStyle btnMusic_off ;
	public GUIStyle help_close ;
	public GUIStyle tryme ;
	/// <summary>
	/// Panel flags: help wins over quit, quit wins over mode, and with none set the home panel is
	/// drawn.
	/// </summary>
	bool quit =false;
	bool mode = false;
	bool help = false;
	bool loading = false;
	
	public Texture quit_bg ;
	public Texture fbg ;
	public Texture sbg ;
	public Texture fade ;
	
	public Texture help_bg ;
	public Texture plate;
	public Texture helpp ;
	
	public AudioClip bg_music ;
	public AudioClip click_sound ;
	
	public GameObject ads;
	public virtual void showBanner(){
		ads.BroadcastMessage("OnShowBannerButtonClick", 1);	
	}
	public virtual void Start () {
		
		// Looks up an existing instance by name and instantiates the prefab only when none is
		// found; afterwards ads points at that scene instance, so showBanner broadcasts to it
		// rather than to the prefab.
		if(GameObject.Find("Ads(Clone)") == null)
			Instantiate(ads);
		ads = GameObject.Find("Ads(Clone)").GetComponent("BaiduAdsScript").gameObject;
		
		// Invoke calls by method name, so renaming showBanner silently stops the banner.
		Invoke("showBanner",1.5f);
		
		loder.SetActive (false);
		
		// GetInt returns 0 for a missing key, so music plays on first launch.
		if(PlayerPrefs.GetInt("music") == 0 ){

			audio.loop = true;
			audio.clip = bg_music;
			audio.Play();
				
		}
		
		native_width = 1280;
		native_height = 800;

		loading = false ;
		
	}
	
	// Update is called once per frame
	public virtual void Update () {
		
		if (Application.platform == RuntimePlatform.Android) {
			
			if (Input.GetKeyDown(KeyCode.Escape)){
				
				
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				// Back key priority: leave the mode panel first, otherwise open or close the quit
				// dialog.
				if(mode) mode = false;
				else if (quit) quit = false;
				else quit = true;
				
			}
			
			
		}
			
	}
	
	/// <summary>
	/// Loads by scene name, which must match a scene in the build.
	/// </summary>
	public virtual void loadLevel () {
		
		Application.LoadLevel("Play_Game");
	}
	
	public virtual void OnGUI () {
		
		// Example: a 1920x1200 screen gives 1.5 on both axes, so every Rect below is in 1280x800
		// units.
		float scalex = Screen.width/native_width;
		float scaley = Screen.height/native_height ;

		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scalex, scaley, 1));
		
		if (help) {
		
			GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fbg);
			GUI.DrawTexture(new Rect(native_width / 2 - help_bg.width / 2, native_height / 2 - help_bg.height / 2, help_bg.width, help_bg.height), help_bg);
			scrollPosition = GUI.BeginScrollView(new Rect(native_width / 2 - helpp.width / 2 - 10, 230, helpp.width + 20, 400), scrollPosition, new Rect(0, 0, helpp.width, helpp.height));
			GUI.DrawTexture(new Rect(0, 0, helpp.width, helpp.height), helpp);

			GUI.EndScrollView();
			if(GUI.Button (new Rect(native_width / 2 + help_bg.width / 2 - 70, native_height / 2 - help_bg.height / 2 - 20, 85, 85), string.Empty, help_close)) {
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				help = false;
			}
		
		}
		else if(quit){
			
			GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fbg);
			GUI.Box(new Rect(0, 0, native_width, native_height), string.Empty);
			GUI.DrawTexture(new Rect(native_width / 2 - quit_bg.width / 2, native_height / 2 - quit_bg.height / 2, quit_bg.width, quit_bg.height), quit_bg);
			
			if(GUI.Button(new Rect(native_width / 2 - 303, 450, 253, 126), string.Empty, btnQuit)) {
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				Application.Quit();}
			else if(GUI.Button(new Rect(native_width / 2 + 50, 450, 253, 126), string.Empty, btnQuit2) ) {
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				quit = false;
			}
			
		}
		else if(!mode) {
			
			GUI.DrawTexture(new Rect(0, 0, native_width, native_height), fbg);
			
			GUI.DrawTexture(new Rect(native_width / 2 - 205, 640, 425, 128), fade);
			
			if(GUI.Button (new Rect(native_width / 2 - 174, 468, 348, 138), string.Empty , btnPlay)) {
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				mode = true;
			}
		
			if(GUI.Button (new Rect(native_width / 2 + 85, 655, 102, 97), string.Empty, btnHelp)) {
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				help = true;
			}
			
			// The button style shows the current state; pressing it flips the key and stops or
			// restarts the looping track.
			if(PlayerPrefs.GetInt("music") == 0 ) {
				if(GUI.Button (new Rect(native_width / 2 - 51, 655, 102, 97), string.Empty, btnMusic)) {
					if(PlayerPrefs.GetInt("sound") == 0 )
						audio.PlayOneShot(click_sound);
					PlayerPrefs.SetInt("music", 1);
					audio.Stop();
				}
			}
			else if(GUI.Button (new Rect(native_width / 2 - 51, 655, 102, 97), string.Empty, btnMusic_off)) {
					if(PlayerPrefs.GetInt("sound") == 0 )
						audio.PlayOneShot(click_sound);
					PlayerPrefs.SetInt("music", 0);
					audio.loop = true;
					audio.clip = bg_music;
					audio.Play();
				}
			
			if(PlayerPrefs.GetInt("sound") == 0 ) {
				if(GUI.Button (new Rect(native_width / 2 - 185, 655, 102, 97), string.Empty, btnSound))
					PlayerPrefs.SetInt("sound", 1);
			}
			else if(GUI.Button (new Rect(native_width / 2 - 185, 655, 102, 97), string.Empty, btnSound_off)){
					if(PlayerPrefs.GetInt("sound") == 0 )
						audio.PlayOneShot(click_sound);
					PlayerPrefs.SetInt("sound", 0);
				}
			
		}
		else {
			
			GUI.DrawTexture(new Rect(0, 0, native_width, native_height), sbg);
			
			// While loading, the plate covers the whole screen and no mode buttons are drawn, so a
			// second mode cannot be picked.
			if(loading) GUI.DrawTexture(new Rect(0, 0, native_width, native_height), plate);
			else {
			
			// Plate drawn 80 wider and 105 taller than its texture, shifted 40 up and left.
			GUI.DrawTexture(new Rect(native_width / 2 - plate.width / 2 - 40, native_height / 2 - plate.height / 2 - 40, plate.width + 80, plate.height + 105), plate);
			
			// The three mode buttons are 140 high and spaced 162.5 apart: 180 + 140 + 22.5 gap =
			// 342.5, then 505.
			if(GUI.Button(new Rect(native_width / 2 - 262, 180, 525, 140), string.Empty, btnTimeAttack)){
 
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				
				loder.SetActive (true);
				loading = true ;
				
				// Global.CURRENT_MODE has to be set before loadLevel so the next scene can read it.
				Global.CURRENT_MODE = "BeatTheClockMode";
				
				loadLevel();
				
			}
			
			if(GUI.Button(new Rect(native_width / 2 - 262, 342.5f, 525, 140), string.Empty, btnTargetMode)){
 
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				
				loder.SetActive (true);
				loading = true ;
				
				Global.CURRENT_MODE = "FieldingMode";
				
				loadLevel();
			}
			
			if(GUI.Button(new Rect(native_width / 2 - 262, 505, 525, 140), string.Empty, btnRandomMode)){
				
				if(PlayerPrefs.GetInt("sound") == 0 )
					audio.PlayOneShot(click_sound);
				
				loder.SetActive (true);
				loading = true ;
				
				Global.CURRENT_MODE = "RunoutMode";
				
				loadLevel();
				}
			
			}

		}
	}
	
	public virtual void Main () {}
}
