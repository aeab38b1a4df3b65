using UnityEngine;

/// <summary>
/// Item slot controlled by the equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	// Item slot that this component wants to display
	protected override InvGameItem observedItem { get { return equipment != null ? equipment.GetItem(slot) : null; } }

	/// <summary>
	/// Get the item that happens to be in this slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no equipment assigned, nothing is stored and the offered item is handed back
		// unchanged.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
