using UnityEngine;

/// <summary>
/// Plays a sound when another collider hits a collider on the same spot where this script is on.
/// </summary>
public class CollisionSound : MonoBehaviour {
	
	/// <summary>
	/// Holds the AudioSource this script added; it is set back to null once that source stops
	/// playing.
	/// </summary>
	private AudioSource player;
	public string soundName = string.Empty;
	
	/// <summary>
	/// The distance to the sound in the world.
	/// This has following effect: The further away you are, the smaller will the sound be.
	/// </summary>
	private float distanceSound = 5;
	/// <summary>
	/// The volume of the sound between 0 and 1.
	/// 0 = off
	/// 1 = max
	/// </summary>
	public float setVolume = 0.3f;
	
	private int counter = 0;
	
	private Score score;
	
	System.Random random = new System.Random();
	
		
	
	// Use this for initialization
	void Start () {
		// Needs a scene object named "_score" with a Score component, or Start throws.
		score = GameObject.Find("_score").GetComponent<Score>();
	}
	
	/// <summary>
	/// Updates every frame.
	/// </summary>
	void Update(){
		
		counter ++;
		
		// Removing finished sources lets the next collision add a fresh one.
		if (player) {
			if (!player.isPlaying) {
				Destroy(player);
				player = null;}
		}
		
		
		// The counter runs from 1 to 101, so every 101 frames the first AudioSource on the object
		// is destroyed, whether playing or not.
		if(counter > 100){
			counter = 0;
			AudioSource[] list = this.GetComponents<AudioSource>();
			if(list.Length > 0){
				Destroy(list[0]);
			}
		}
	}
	
	/// <summary>
	/// Handles the sound that is played when it hits something. 
	/// </summary>
	/// <param name="collision">Collision.</param>
	void OnCollisionEnter(Collision collision){
		 
		// A hit while any AudioSource is on the object stays silent, and nothing plays until
		// score.firstContact is set.
		player = gameObject.GetComponent<AudioSource>();	  
		  
		//Plays the sound
		if(score.firstContact && player == null){
		player = gameObject.AddComponent<AudioSource>();
		player.clip = Resources.Load(soundName) as AudioClip;
		player.maxDistance = distanceSound;
		player.volume = setVolume;
		player.dopplerLevel = 0;
		player.pitch = 1 + random.Next(-10, 10) / 100f;
		player.Play();}		    
	}
	
	/// <summary>
	/// Plays the sound, if it is not playing already.
	/// </summary>
	public void playSound(){
		if(player == null){
		player = gameObject.AddComponent<AudioSource>();
		player.clip = Resources.Load(soundName) as AudioClip;
		player.maxDistance = distanceSound;
		player.volume = setVolume;
		player.pitch = 1 + random.Next(-10, 10) / 100f;
		player.Play();}	 
	}
}
