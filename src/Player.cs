using UnityEngine;

/// <summary>
/// Scene singleton. Awake keeps the first instance and destroys any later copies.
/// </summary>
public class Player : MonoBehaviour 
{
	public static Player instance;
	public float speed;
	public GameObject weaponMoonCut; // special weapon
	public GameObject weaponMultiAttack; // special weapon
	public GameObject powerUpEffect;

	public GameObject[] flyingEffects;

	public PlayerWeapon[] weaponPrefabs;
	private PlayerWeapon[] weaponHolders;
	private PlayerWeapon currentWeapon;

	private int playerIndex = 0;
	/// <summary>
	/// Start overwrites this with the stored equipped weapon.
	/// </summary>
	private int weaponIndex = 1;
	public Transform[] spaws;
	private bool isMoving;
	private Vector3 target;
	/// <summary>
	/// The magnet is on from the start until endMagnet runs.
	/// </summary>
	private bool isMagnet = true;

	private Animator playerAnimator;

	void Awake(){
		if (instance == null) 
		{
			instance = this;
		} 
		else if(instance != this)
		{
			Destroy (gameObject);
		}
	}
	
	public Transform[] getSpaws(){
		return spaws;
	}

	// Use this for initialization
	void Start () 
	{
		// The target starts at the current position, so the ship stays still until input arrives.
		target = transform.position;
		weaponIndex = WeaponRefManager.getCurrentWeaponEquipped ();
		playerIndex = WeaponRefManager.getCurrentCharacterEquipped ();
		activatePlayer (playerIndex);
		initWorldPoint ();
		initWeapon ();
	}
	public void showPowerUpEffect(){
		// Turning the effect off and back on restarts it even when it is already showing.
		powerUpEffect.SetActive(false);
		powerUpEffect.GetComponent<Renderer> ().enabled = false;
		powerUpEffect.SetActive(true);
		powerUpEffect.GetComponent<Renderer> ().enabled = true;
		ParticleSystem power = powerUpEffect.GetComponent<ParticleSystem> ();
		power.Play ();
	}

	public void startMagnet(float numberOfSecs){
		isMagnet = true;
		// Cancelling first restarts the timer instead of stacking it. endMagnet runs numberOfSecs
		// after the latest call.
		CancelInvoke ("endMagnet");
		Invoke ("endMagnet", numberOfSecs);
	}

	public void endMagnet(){
		isMagnet = false;
	}

	public bool getIsMagnet(){
		return isMagnet;
	}

	private void activatePlayer(int playerIndex){
		// For example, index 3 loads "players/player3" from Resources. Index 0 keeps the sprite
		// set in the scene.
		string folderStr = "players/player" + playerIndex;
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		switch(playerIndex){
		case 0:
			break;
		default:
			spriteRenderer.sprite = Resources.Load(folderStr, typeof(Sprite)) as Sprite;
			break;
		}
		// setup effect
		if (playerIndex >= 0 && playerIndex <= 9) {
			flyingEffects[0].SetActive(true);
			flyingEffects[1].SetActive(true);
		}else if(playerIndex == 10){
			flyingEffects[2].SetActive(true);
			flyingEffects[3].SetActive(true);
		}else if(playerIndex == 11){
			flyingEffects[4].SetActive(true);
		}else if(playerIndex == 12){
			flyingEffects[0].SetActive(true);
			flyingEffects[1].SetActive(true);
		}
	}

	private void initWorldPoint(){
		//Init world point
		Config.vBottomLeft = getWorldVector3(0, 0);
		Config.vBottomRight = getWorldVector3(1, 0);
		Config.vTopLeft = getWorldVector3(0, 1);	
		Config.vTopRight = getWorldVector3 (1, 1);
	}

	private void initWeapon(){
		// Only the equipped slot is filled. The other entries stay null.
		weaponHolders = new PlayerWeapon[weaponPrefabs.Length];
		weaponHolders [weaponIndex] = Instantiate (weaponPrefabs [weaponIndex]);
		currentWeapon = weaponHolders [weaponIndex];
		currentWeapon.startFireShotAuto (0);
	}

	public int getWeaponPower(string tagStr){
		int power = 0;
		// Special weapons have fixed power. Every other tag takes the power of the equipped
		// weapon.
		switch(tagStr){
		case "weapon_mooncut":
			power = 50;
			break;
		case "weapon_multiattack":
			power = 20;
			break;
		default:
			power = currentWeapon.getWeaponPower();
			break;
		}
		return power;
	}

	public void upgradeWeapon(){
		currentWeapon.upgradeWeapon ();
	}
				
	public static Player getInstance(){
		return instance;
	}

	/// <summary>
	/// Fires the moon cut.
	/// </summary>
	public void fireMoonCut(){
		bool isBurn = PowerManager.getInstance ().decreasePower(getWeaponPower("weapon_mooncut"));

		if (isBurn) {
			// Spawns only when decreasePower returns true.
			Instantiate (weaponMoonCut, spaws [0].position, Quaternion.identity);
			SoundManager.getInstance ().playMoonCut ();
		}
	}

	/// <summary>
	/// Fires the multi attack.
	/// </summary>
	public void fireMultiAttack(){
		bool isBurn = PowerManager.getInstance ().decreasePower (50);

		if (isBurn) {
			Instantiate (weaponMultiAttack, spaws [0].position, Quaternion.identity);
			Instantiate (weaponMultiAttack, spaws [1].position, Quaternion.identity);
			Instantiate (weaponMultiAttack, spaws [2].position, Quaternion.identity);
			Instantiate (weaponMultiAttack, spaws [3].position, Quaternion.identity);
			Instantiate (weaponMultiAttack, spaws [4].position, Quaternion.identity);
			Instantiate (weaponMultiAttack, spaws [5].position, Quaternion.identity);

			for(int i = 0; i < 6; i++){
				// Staggers six sounds at 0, 0.25, … 1.25 s.
				Invoke("playFireFly", 0.25f * i);
			}
		}
	}

	/// <summary>
	/// Play sound fire fly effect
	/// </summary>
	private void playFireFly(){
		SoundManager.getInstance ().playFireFly ();
	}

	/// <summary>
	/// Shows the hurt me effect.
	/// </summary>
	public void hurtMeEffect(){
		// The Animator is fetched on first use and cached.
		if (playerAnimator == null) {
			playerAnimator = GetComponent <Animator>();
		}
		playerAnimator.SetTrigger ("hurt");
	}
	
	public void rewardMeEffect(){
		if (playerAnimator == null) {
			playerAnimator = GetComponent <Animator>();
		}
		playerAnimator.SetTrigger ("reward");
	}
	  
	// Update is called once per frame
	void FixedUpdate () {
		// No movement or input while the game is not playing.
		if (!Config.isPlayingGame()) {
			return;
		}
		
		//Move to target
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, target, step);
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			//Handle multi touch
			if (Input.touchCount > 0) {
				// Only the first touch steers.
				processMove(Input.GetTouch(0).position, "moving");
			}
		}
		
		// Mouse steering works only in the macOS editor.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			//Handle pc mouse down
			if (Input.GetMouseButtonDown(0))
			{
				isMoving = true;
			}
			
			//Handle pc mouse down
			if (isMoving)
			{
				processMove(Input.mousePosition, "moving");	
			}
			
			//Handle pc mouse up
			if (Input.GetMouseButtonUp(0))
			{
				isMoving = false;
			}
		}
	}

	/// <summary>
	/// Processs the move.
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="statusStr">Status string.</param>
	private void processMove(Vector3 pos, string statusStr){
		Vector3 targetPos = Camera.main.ScreenToWorldPoint(pos);
		if(isInFlyScreen(targetPos)){
			// The ship sits 0.7 to the right of the pointer at z -1. For example, world (2,3)
			// gives a target of (2.7,3,-1).
			target = new Vector3(targetPos.x + 0.7f, targetPos.y, -1f);
		}
	}
	
	/// <summary>
	/// Gets the world Vector3.
	/// </summary>
	/// <returns>The world Vector3.</returns>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	private Vector3 getWorldVector3(int x, int y){
		return Camera.main.ViewportToWorldPoint(new Vector3(x, y, Camera.main.nearClipPlane));
	}
	
	/// <summary>
	/// Determines whether this instance is in fly screen the specified pos.
	/// </summary>
	/// <returns><c>true</c> if this instance is in fly screen the specified pos; otherwise, <c>false</c>.</returns>
	/// <param name="pos">Position.</param>
	private bool isInFlyScreen(Vector3 pos){
		// Rejects points with x above 0 and y below -1. All other points are accepted.
		if(pos.x > 0f && pos.y < -1f){
			return false;
		}
		return true;
	}
}
