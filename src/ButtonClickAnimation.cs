/*
 * Tints a button's material between two colors and routes taps on layer-13 colliders to handler
 * methods. A screen calls the static ProcessInput every frame. On mouse-down it raycasts from its
 * GUI camera, stores the hit collider in the shared lastObject and sends it Clicked. On mouse-up
 * it sends Normal and, if the same collider is still under the pointer, dispatches the action.
 * Names containing "com." go to ShopCall, which passes the name to callerIfShopBtn's Action_Buy;
 * other names invoke "Action_" plus the name on the caller.
 */
using UnityEngine;

[AddComponentMenu("Example Tools/GUI/ButtonClickAnimation")]
public class ButtonClickAnimation :  MonoBehaviour
{
	//////////////////////
	//////////////////////

	public Color NormalColor;
	public Color ClickedColor;
	
	public MonoBehaviour callerIfShopBtn;

	Material currentMaterial;

	public static  Collider lastObject;

	void Start () 
	{
		Material mat = renderer.sharedMaterial;
		// Copies the shared material and puts the copy on the renderer, so color changes affect
		// only this button.
		currentMaterial = new Material(mat);
		Resources.UnloadAsset(mat);
		Resources.UnloadUnusedAssets();
		renderer.sharedMaterial = currentMaterial;
		
		Normal();
	}

	public void Normal()
	{
		currentMaterial.color = NormalColor;
	}

	public void Clicked()
	{
		currentMaterial.color = ClickedColor;
	}
	//////////////////////
	//////////////////////
	private void ShopCall()
	{
		callerIfShopBtn.SendMessage("Action_Buy", name, SendMessageOptions.DontRequireReceiver);
	}

	public  static void ProcessInput( MonoBehaviour caller, Camera cam)
	{
		bool up = InputX.GetMouseButtonUp(0);

		if(up)
		{
			if(lastObject)
			{
				lastObject.SendMessage("Normal");
				Vector2 rayPosition = Input.mousePosition;
				RaycastHit hit = new RaycastHit();
				// Only colliders on layer 13 within 100 units count, both on press and on release.
				if (Physics.Raycast(cam.ScreenPointToRay( rayPosition ), out hit, 100, 1<<13))
				{
					if(hit.collider == lastObject)
					{
						if(lastObject.name.ToLower().Contains("com."))
							lastObject.SendMessage("ShopCall", SendMessageOptions.DontRequireReceiver);
						else
							caller.Invoke("Action_" + lastObject.name, 0);
				
						lastObject = null;
					}
				}
			}
		}
		else
		{
			if(InputX.GetMouseButtonDown(0))
			{
				Vector2 rayPosition = Input.mousePosition;
				RaycastHit hit = new RaycastHit();
				if (Physics.Raycast(cam.ScreenPointToRay( rayPosition ), out hit, 100, 1<<13))
				{
					lastObject = hit.collider;
					lastObject.SendMessage("Clicked");
				}
			}		
		}
	}
}
