using UnityEngine;

/// <summary>
/// Sample script showing how you can equip items when the game starts.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	// Enter the item IDs here
	public int[] itemIDs;

	void Start ()
	{
		// Make sure that we have an equipment script
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			
			if (eq == null)
			{
				// Adds an equipment component when none exists, so listed items always have
				// somewhere to go.
				eq = gameObject.AddComponent<InvEquipment>();
			}
			// Random.Range with ints excludes the upper bound, so quality is 0 to 11.
			int maxItemQuality = 12;
			// Equip all items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, maxItemQuality);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else
				{
					Debug.LogWarning("Can't resolve the item ID of " + id);
				}
			}
		}

		// This script is no longer needed
		Destroy(this);
	}
}
