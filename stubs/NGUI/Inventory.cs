// Replacement for NGUI's example inventory classes, written from EquipItems, EquipRandomItem and
// UIEquipmentSlot: item databases, base and game items, equipment and the item slot.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Head }

    public int id;
    public string name;
    public Slot slot;
    public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvGameItem
{
    public enum Quality { Ruined, Cracked, Worn, Plain, Sound, Fine, Keen, Rare, Heroic, Mythic, Ancient, Perfect }

    public InvBaseItem baseItem;
    public Quality quality = Quality.Plain;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }

    public override string ToString() { return quality + " " + baseItem.name + " (level " + itemLevel + ")"; }
}

public class InvDatabase : MonoBehaviour
{
    // The loaded databases.
    public static List<InvDatabase> list = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    void Awake() { list.Add(this); }

    public static InvBaseItem FindByID(int id)
    {
        foreach (InvDatabase db in list)
            foreach (InvBaseItem item in db.items)
                if (item.id == id) return item;
        return null;
    }
}

// Keeps one item per slot.
public class InvEquipment : MonoBehaviour
{
    InvGameItem[] mItems = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

    public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }
    public InvGameItem GetItem(InvBaseItem.Slot slot) { return mItems[(int)slot]; }

    // Puts the item into the slot and hands back what was there.
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvGameItem old = mItems[(int)slot];
        mItems[(int)slot] = item;
        return old;
    }
}

// Shows the observed item on its label; a click swaps the item in hand with the slot's.
public abstract class UIItemSlot : MonoBehaviour
{
    public UILabel label;
    static InvGameItem mItemInHand;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick() { mItemInHand = Replace(mItemInHand); }

    void Update()
    {
        InvGameItem item = observedItem;
        if (label != null) label.text = item == null ? "(empty)" : item.ToString();
    }
}
