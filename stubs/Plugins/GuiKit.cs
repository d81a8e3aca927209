// A plain stand-in of the GUI kit's label and inventory classes (UILabel, item slots, storage,
// items, equipment, item database, NGUITools), written from what the scripts call.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>A click swaps the item that the pointer holds with the slot's item; the label shows the slot's item.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public static InvGameItem heldItem;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() => heldItem = Replace(heldItem);

	void Update()
	{
		if (label)
			label.text = observedItem?.name ?? "";
	}
}

public class UIItemStorage : MonoBehaviour
{
	public List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) => slot < items.Count ? items[slot] : null;

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		while (items.Count <= slot)
			items.Add(null);
		InvGameItem previous = items[slot];
		items[slot] = item;
		return previous;
	}
}

[System.Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Broken, Worn, Plain, Sturdy, Fine, Polished, Superior, Rare, Enchanted, Epic, Mythic, Legendary }

	public readonly InvBaseItem baseItem;
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.baseItem = baseItem;
	}

	public string name => quality + " " + baseItem.name;
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem GetItem(InvBaseItem.Slot slot) => equipped.GetValueOrDefault(slot);

	/// <summary>Puts the item in the slot, attaches its model at that slot's point, and gives back the one it replaced.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem previous = GetItem(slot);
		equipped[slot] = item;
		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot)
				point.Attach(item?.baseItem.attachment);
		return previous;
	}

	public InvGameItem Equip(InvGameItem item) => Replace(item.baseItem.slot, item);
}

public class InvDatabase : MonoBehaviour
{
	public static List<InvDatabase> list = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() => list.Add(this);
	void OnDisable() => list.Remove(this);

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase database in list)
			foreach (InvBaseItem item in database.items)
				if (item.id == id)
					return item;
		return null;
	}
}

public static class NGUITools
{
	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) => Random.Range(min, max + 1);
}
