using UnityEngine;

/// <summary>
/// Point on a character where the model of an equipped item is attached.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// The type of slot this attachment corresponds to. Equipped items will be attached to this slot.
	/// </summary>

	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again does nothing and returns the existing model.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			// A null prefab only removes the current model.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;

				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform myTrans = mChild.transform;
				// Resetting the local values after parenting makes the model sit exactly on the
				// point and take its scale.
				myTrans.parent = t;
				myTrans.localPosition = Vector3.zero;
				myTrans.localRotation = Quaternion.identity;
				myTrans.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
