/*
 * Holds a drag-to-scroll list under scrollParent, plus the per-player profile record it lists.
 * While enabled, BuildScrollView is scheduled every 5 seconds after a 1-second delay; it has no
 * body. Disabling cancels the schedule and destroys every tracked element. Each frame Scroll eases
 * scrollParent toward NormalTarget and, while the mouse is held, shifts that target by the
 * vertical drag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class FBProfile
{
	public string Name;
	public string Id;
	public int score;
	public Texture2D profilePic;
}

public class FacebookLeaderBoardScroll : MonoBehaviour 
{
	public LeaderBoardScreen leaderBoardScreen;
	public float YDifference;
	public QuantaPrefab quantaPrefab;
	public Transform scrollParent;
	public Vector3 NormalLocalPostion;
	public Vector3 NormalTarget;
	public List<GameObject> listOfScrollElements = new List<GameObject>();
	
	public Texture2D defaultProfilePic;

/////////////////////////////////////////
	void OnEnable () 
	{
		lastCount = 0;
		InvokeRepeating("BuildScrollView", 1, 5);
	}

	void OnDisable () 
	{
		CancelInvoke();
		DestroyScroll();
	}

	void BuildScrollView () 
	{}
	
	void DestroyScroll()
	{
		for(int i=0;i<listOfScrollElements.Count;++i)
			Destroy(listOfScrollElements[i]);

		listOfScrollElements.Clear();
        Resources.UnloadUnusedAssets();
	}
	
	int lastCount;
	/////////////////////
	/////////////////////
	void Start()
	{
		YDifference = YDifference * 1.893771f;
		// For aspect 0.5 the list is scaled to 0.5/0.75 ≈ 0.667; an aspect of 0.75 or more keeps
		// the existing scale.
		if(Camera.main.aspect < 0.75f)
			scrollParent.localScale = Vector3.one * Camera.main.aspect/0.75f;

		quantaPrefab.gameObject.SetActive(false);
	}
	
	void Scroll()
	{
		scrollParent.localPosition = Vector3.Lerp(scrollParent.localPosition, NormalTarget, Time.deltaTime * 10);
		
		bool up = InputX.GetMouseButtonUp(0);
		
		if(up)
		{	
			previousMouseExist = false;
			return;
		}

		if(InputX.GetMouseButton(0))
		{
			// The first held frame only records the pointer, so the drag delta starts from a known
			// position.
			if(!previousMouseExist)
			{
				previousMouseExist = true;
				previousPos = Input.mousePosition;
				return;
			}
			Vector2 cur = Input.mousePosition;
			Vector2 direction = cur - previousPos;
			previousPos = cur;

			// Normalizing by screen height and multiplying by 20 below means a drag across the
			// full screen height moves the target 20 units.
			direction.y = direction.y/Screen.height;

			Vector3 target = NormalTarget + Vector3.up * direction.y * 20;
			// The target's y is clamped from above by 8.857521 minus lastLocalY and from below by
			// 8.857521; the lower check runs only when the upper one does not apply.
			float max = 8.857521f - lastLocalY;
			print("limit : " + max);
			if(target.y >  max)
				target.y = max;
			else if(target.y < 8.857521f)
				target.y = 8.857521f;

			NormalTarget = target;
		}
	}
	
	private float lastLocalY;
	
	private bool previousMouseExist;
	private Vector2 previousPos;
	void Update()
	{
		Scroll();
	}	
}
