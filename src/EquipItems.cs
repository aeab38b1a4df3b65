using UnityEngine;

/// <summary>
/// Simple sample script showing how to create and equip something in code.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Item IDs to look up in InvDatabase and equip on start.
	/// </summary>
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Adds InvEquipment when absent, so the script works on a bare object.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// You should almost never hard-code numbers, but for simplicity's sake we shall do so here
			int max = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(id);

				if (bi != null)
				{
					InvGameItem x = new InvGameItem(id, bi);
					// Random.Range on ints excludes the upper bound, giving quality 0 to 11.
					x.quality = (InvGameItem.Quality)Random.Range(0, max);
					x.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					eq.Equip(x);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// Removes only this component, so equipping happens once.
		Destroy(this);
	}
}
