using UnityEngine;

/// <summary>
/// Simple script showing how ot equip a random item when the object with this script is clicked.
/// Note that you should almost never use Random directly like this -- use drop tables instead.
/// You can easily create a drop table by copy-pasting the InvBaseItem class code (once you understand
/// how the Inventory library works of course).
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		// Does nothing until equipment is assigned.
		if (equipment == null) return;

		// Always use the 0th database
		System.Collections.Generic.List<InvBaseItem> items = InvDatabase.list[0].items;
		// An empty database equips nothing, and Random.Range below would have no valid index.
		if (items.Count == 0) return;

		// You should almost never hard-code numbers, but for simplicity's sake we shall do so here
		int max = 12;

		// You should almost never use Random directly, but rather using drop tables
		int baseItemIndex = Random.Range(0, items.Count);
		InvBaseItem bi = items[baseItemIndex];
		// The list index is passed as the item ID.
		InvGameItem x = new InvGameItem(baseItemIndex, bi);
		x.quality = (InvGameItem.Quality)Random.Range(0, max);
		x.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
		equipment.Equip(x);
	}
}
