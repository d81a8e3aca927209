/*
 * Spawns and runs the power-ups and the two bonus modes. CreatePower either schedules a bonus 30
 * to 59 seconds later or places one of three pickups ahead of the player. Each power ends in a
 * deactivate method that calls PowerDeactivated, and that schedules the next CreatePower. Powers
 * swap the shaders on shared materials, change the player's layer and scale, and set the speed
 * slots in TimeX. gameEnd cancels every invoke, and ResetAll puts everything back in its normal
 * state.
 */
using UnityEngine;
using CryptographyLib;

public class PowerManager : MonoBehaviour 
{
	public Transform Power_BulletTime;
	public Transform Power_MegaJump;
	public Transform Power_BlackHole;

	public Shader EnvironmentHouse;
	public Shader EnvironmentHouseGrayScale;

	public Shader EnvironmentCustomLightMap;	
	public Shader EnvironmentCustomLightMapAlpha;	

	public Shader EnvironmentCustomLightMapGrayScale;	
	public Shader EnvironmentCustomLightMapAlphaGrayScale;	

	public Shader EnvironmentCustomLightMapLightMapOnly;
	public Shader EnvironmentCustomLightMapAlphaLightMapOnly;	

	public Shader EnvironmentCustomLightMapLightMapOnlyInverse;
	public Shader EnvironmentCustomLightMapAlphaLightMapOnlyInverse;	

	public Shader ObstacleNormal;
	public Shader ObstacleGrayScale;
	public Shader ObstacleDeformation;

	public Shader PlayerNormal;
	public Shader PlayerBlackHole;
	
	public Transform playerTransform;
	GameObject player;
	/// <summary>
	/// Power durations in seconds, reloaded from CryptoPrefs on each gameStart; a missing key gives
	/// 10.
	/// </summary>
	int Time_BulletTime = 10;
	int Time_MegaJump = 10;
	int Time_BlackHole = 10;
	
	/// <summary>
	/// While true and not paused, LateUpdate raises TimeX.time[0].
	/// </summary>
	bool startTimer;
	
	
 	
	public Material obstacleKnifeOnlyMat;	
	public Material[] MapMaterial;
	public Material TransparentMapMat;
	public Material SkyBoxMaterial;
	public Material playerMaterial;
	
	
	bool isUltimateMagnet = false;
	public static bool isInvinsibles = false;
	public static bool isPaused = false;		
	 
	bool FreeMoveAngle = false;
	
	/// <summary>
	/// Holds TimeX.time[0] during bullet time, so deactivation can restore it.
	/// </summary>
	float previousPlayerTimeSpeed = 1;
	public KnifeGenerator knifeGenerator;
	public ObstacleGenerator obsGenerator;
	
	public delegate void DoActivate(bool activate);
	public DoActivate doActivate;
	
	private static PowerManager instance = null;
	
	
	
	void CreatePower() 
	{
		// About one call in five becomes a bonus mode instead of a pickup.
		if(UnityEngine.Random.Range(0,5) == 0)
		{
			if(UnityEngine.Random.Range(0,100)%2 == 0)
				Invoke("Activate_WhiteTruth",UnityEngine.Random.Range(30,60));
			else
				Invoke("Activate_BlackFear",UnityEngine.Random.Range(30,60));
			
			return;
		}
		
		// Random.Range(10,300) yields 10 to 299. For example, a player at z 50 and a roll of 100
		// put the pickup at z 150, in lane x -5, 0 or 5.
		Vector3 v = Vector3.forward * ( UnityEngine.Random.Range(10,300) );
		v.z = v.z + playerTransform.position.z;
		v.y =5.38856f;
		v.x = (UnityEngine.Random.Range(0,100)%3 - 1 )*5;
  		
  		// For 0 to 99 mod 3, the value 0 comes from 34 numbers and 1 or 2 from 33 each.
  		int whichPower = UnityEngine.Random.Range(0,100)%3;
  		if(whichPower==0)
  		{
  			Power_BulletTime.position = v;
  			Power_BulletTime.gameObject.SetActive(true);
  		}
  		else  
  		if(whichPower==1)
  		{
  			Power_MegaJump.position = v;
  			Power_MegaJump.gameObject.SetActive(true);
 		
  		}
  		else
  		if(whichPower==2)
	  	{
	  			Power_BlackHole.position = v;
	  			Power_BlackHole.gameObject.SetActive(true);
	  		
	  	}
	  }


	
	
	void PowerDeactivated()
	{
		// Resets the follow angle that LateUpdate may have jittered during invincibility.
		GameResetDelegate.Instance.PointToFollowYAngle = 0;
		Invoke("CreatePower",UnityEngine.Random.Range(10,30));
	}
	
    public static PowerManager Instance
	{
		 get
		 {
			if(!instance)
			{
				// Before Start has run, the instance is found by the object name PowerManager.
				instance = GameObject.Find("PowerManager").GetComponent<PowerManager>();				
			}			
			return instance;
		 }
	}

	// Use this for initialization
	void Start () 
	{
		instance = this;
		player = playerTransform.gameObject;
		GameResetDelegate.Instance.gameEnd += this.gameEnd;
		GameResetDelegate.Instance.gameStart += this.gameStart;		
		GameResetDelegate.Instance.gameReset += this.gameReset;		
		
		Shader.WarmupAllShaders();
        ResetAll();
        // The bullet-time teardown in ResetAll writes previousPlayerTimeSpeed into slot 0; this
        // sets the speed back to 1.
        TimeX.time[0] =1;
	}
	
	void gameStart()
	{
		// When a read fails, the out value is replaced with the default of 10.
		if(!CryptoPrefs.GetInt("Time_BulletTime",out Time_BulletTime))
		{
			Time_BulletTime = 10;	
		}
		if(!CryptoPrefs.GetInt("Time_MegaJump",out Time_MegaJump))
		{
			Time_MegaJump = 10;	
		}
		if(!CryptoPrefs.GetInt("Time_BlackHole",out Time_BlackHole))
		{
			Time_BlackHole = 10;	
		}
		
		Invoke("CreatePower",UnityEngine.Random.Range(10,30));
		
		startTimer = true; 
		// Each run starts at base speed, and LateUpdate then raises it.
		TimeX.time[0] = 1;
	}
	
	void gameEnd()
	{
		// CancelInvoke clears pending deactivations first, so ResetAll's direct calls are the only
		// ones that run.
		CancelInvoke();	
		ResetAll();
		startTimer = false;
	}
	
	void gameReset()
	{
			
	}
	
 	void ResetAll()
 	{
		DeactivatePower_BulletTime();
		DeactivatePower_UltimateMagnet();
		Deactivate_Bonus();
		Deactivate_HulkPower();
		
		Power_BulletTime.gameObject.SetActive(false);
		Power_BlackHole.gameObject.SetActive(false);
		Power_MegaJump.gameObject.SetActive(false);
		
		if(CurrentPowerStatus.Instance != null)
		{	
			CurrentPowerStatus.Instance.HideSelf();
		}
		// Each deactivate call above ran PowerDeactivated, which scheduled CreatePower; this
		// cancels those.
		CancelInvoke("CreatePower");
		// Deactivate_Bonus restarted the generators; outside a bonus they wait for gameStart.
		knifeGenerator.CancelInvoke();
		obsGenerator.CancelInvoke();
 	}

	
	void ActivatePower_BulletTime()
	{
		CurrentPowerStatus.Instance.PowerActivated(CurrentPowerStatus.CurrentPower.TIMESLOW,Time_BulletTime);
		
		
		MapMaterial[0].shader = EnvironmentCustomLightMapGrayScale;
		MapMaterial[1].shader = EnvironmentCustomLightMapGrayScale;
		
		TransparentMapMat.shader = EnvironmentCustomLightMapAlphaGrayScale;
		
		obstacleKnifeOnlyMat.shader = ObstacleGrayScale;
		
		SkyBoxMaterial.shader = EnvironmentHouseGrayScale;
		previousPlayerTimeSpeed = TimeX.time[0];
		// Slot 0 drops to 1 for the power and gets its saved value back on deactivation, so the
		// rise continues from where it was. Slot 1 goes to 0.3 and returns to 1.
		TimeX.time[0] = 1;	
		TimeX.time[1] = 0.3f; 
			
		Invoke("DeactivatePower_BulletTime",Time_BulletTime);
	}
	
	void DeactivatePower_BulletTime()
	{
		MapMaterial[0].shader = 	EnvironmentCustomLightMap;
		MapMaterial[1].shader =		EnvironmentCustomLightMap;
		
		TransparentMapMat.shader = EnvironmentCustomLightMapAlpha;
		
		obstacleKnifeOnlyMat.shader = ObstacleNormal;
		
		SkyBoxMaterial.shader = EnvironmentHouse;
		
		TimeX.time[1] = 1;
		TimeX.time[0] = previousPlayerTimeSpeed;
		
		
		PowerDeactivated();
	}
	
	void ActivatePower_UltimateMagnet()
	{
		isUltimateMagnet = true;
		CurrentPowerStatus.Instance.PowerActivated(CurrentPowerStatus.CurrentPower.BLACKHOLE,Time_BlackHole);
		obstacleKnifeOnlyMat.shader = ObstacleDeformation;
		
		isInvinsibles = true;
		// Layer 12 while the power is on; deactivation puts the player back on layer 0.
		player.layer = 12;
		playerMaterial.shader = PlayerBlackHole;
		Invoke("DeactivatePower_UltimateMagnet",Time_BlackHole);
	}
	
	void DeactivatePower_UltimateMagnet()
	{
		isUltimateMagnet = false;
		isInvinsibles = false;
		player.layer = 0;
		obstacleKnifeOnlyMat.shader = ObstacleNormal;
		playerMaterial.shader = PlayerNormal;
		PowerDeactivated();
	}
	
	void LateUpdate()
	{
		if(isUltimateMagnet)
			obstacleKnifeOnlyMat.SetVector("CharacterPos",playerTransform.position);    
		
		// While invincible, about one frame in 100 turns the follow angle to a random value from
		// -10 to 10.
		if(isInvinsibles && UnityEngine.Random.Range(0,100) ==0)
		{
			GameResetDelegate.Instance.PointToFollowYAngle= UnityEngine.Random.Range(-10f,10f);		
		}
		
		
		
		if(startTimer)
		{
			// Adds 0.01 per second of unpaused play; after 100 seconds, slot 0 has risen from 1 to
			// 2.
			if(!isPaused)
			  TimeX.time[0] += Time.deltaTime*0.01f;
		}
		
	}


 	void Activate_WhiteTruth()
 	{
 		isInvinsibles = true;
 		MapMaterial[0].shader = EnvironmentCustomLightMapLightMapOnly;
		MapMaterial[1].shader = EnvironmentCustomLightMapLightMapOnly;
		TransparentMapMat.shader = EnvironmentCustomLightMapLightMapOnly;
		obstacleKnifeOnlyMat.shader = EnvironmentCustomLightMapLightMapOnly;
		SkyBoxMaterial.shader = EnvironmentCustomLightMapLightMapOnly;
		
		// Obstacles are turned off through the doActivate subscribers and the generators' pending
		// invokes; Deactivate_Bonus restarts the generators 40 seconds later.
		DisableAllObstacles();
		Invoke("Deactivate_Bonus",40);
 	}
 	void Activate_BlackFear()
 	{
 		isInvinsibles = true;
 		MapMaterial[0].shader = EnvironmentCustomLightMapLightMapOnlyInverse;
		MapMaterial[1].shader = EnvironmentCustomLightMapLightMapOnlyInverse;
		TransparentMapMat.shader = EnvironmentCustomLightMapLightMapOnlyInverse;
		obstacleKnifeOnlyMat.shader = EnvironmentCustomLightMapLightMapOnlyInverse;
		SkyBoxMaterial.shader = EnvironmentCustomLightMapLightMapOnlyInverse;
		
 		DisableAllObstacles();
 		Invoke("Deactivate_Bonus",40);
 	}
 	void Deactivate_Bonus()
 	{
 		isInvinsibles = false;
 		MapMaterial[0].shader = EnvironmentCustomLightMap;
		MapMaterial[1].shader = EnvironmentCustomLightMap;
		TransparentMapMat.shader = EnvironmentCustomLightMapAlpha;
		obstacleKnifeOnlyMat.shader = ObstacleNormal;
		SkyBoxMaterial.shader = EnvironmentHouse;
		
 		EnableAllObstacles();
 				GameResetDelegate.Instance.PointToFollowYAngle = 0;
		PowerDeactivated();
		
 	}

	void Activate_HulkPower()
	{
		CurrentPowerStatus.Instance.PowerActivated(CurrentPowerStatus.CurrentPower.HIGH,Time_MegaJump);
		PlayerController.Instance.InitJump();
		// Mega jump scales the player to 1.4 and sets the maximum jump height to 20; deactivation
		// restores a scale of 1 and a height of 30.
		PlayerController.Instance.playerTransform.localScale = Vector3.one*1.4f;
		PlayerController.Instance.maxJumpHeight = 20;
		Invoke("Deactivate_HulkPower",Time_MegaJump);
	}
	
	void Deactivate_HulkPower()
	{
      
		PlayerController.Instance.playerTransform.localScale = Vector3.one;
		PlayerController.Instance.maxJumpHeight = 30;
		PowerDeactivated();
	}
	

	public void DisableAllObstacles()
	{
		// Calls every doActivate subscriber with false.
		doActivate(false);
		knifeGenerator.CancelInvoke();
		obsGenerator.CancelInvoke();		
	}
	
	public void EnableAllObstacles()
	{
		// Restarts both generators through InitCreation.
		knifeGenerator.InitCreation();
		obsGenerator.InitCreation();	
	}
 
}
