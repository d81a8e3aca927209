using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sample script showing how you can create items from scratch instead of always pulling them from the database.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Get the item database
		List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;
		
		// Quality ends up between 0 and 11.
		int maxItemQuality = 12;
		// The integer Random.Range excludes items.Count, so the index is always valid.
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];
		InvGameItem item = new InvGameItem(index, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxItemQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
