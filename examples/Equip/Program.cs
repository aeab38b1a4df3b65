// Example for the NGUI inventory example scripts EquipItems, EquipRandomItem and UIEquipmentSlot:
// the host's part only. It builds an item database, a character whose EquipItems lists some item
// IDs (and one unknown ID), an EquipRandomItem with an empty equipment of its own, and a weapon slot
// with its label, runs frames and clicks.
using System;
using UnityEngine;

InvDatabase database = new GameObject("Database").AddComponent<InvDatabase>();
database.items.Add(new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 });
database.items.Add(new InvBaseItem { id = 2, name = "Axe", slot = InvBaseItem.Slot.Weapon, minItemLevel = 5, maxItemLevel = 20 });
database.items.Add(new InvBaseItem { id = 3, name = "Shield", slot = InvBaseItem.Slot.Shield });
database.items.Add(new InvBaseItem { id = 4, name = "Helmet", slot = InvBaseItem.Slot.Head });

GameObject hero = new GameObject("Hero");
InvEquipment equipment = hero.AddComponent<InvEquipment>();
hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 4, 99 };
InvEquipment randomEquipment = new GameObject("RandomHero").AddComponent<InvEquipment>();
new GameObject("RandomItem").AddComponent<EquipRandomItem>().equipment = randomEquipment;
UIEquipmentSlot slot = new GameObject("WeaponSlot").AddComponent<UIEquipmentSlot>();
slot.equipment = equipment;
slot.slot = InvBaseItem.Slot.Weapon;
slot.label = new GameObject("WeaponLabel").AddComponent<UILabel>();

void Show(string when, InvEquipment shown)
{
    Console.WriteLine(when + ":");
    foreach (InvBaseItem.Slot s in Enum.GetValues(typeof(InvBaseItem.Slot)))
        if (shown.GetItem(s) != null) Console.WriteLine("  " + s + ": " + shown.GetItem(s));
    Console.WriteLine("  weapon slot shows: " + slot.label.text);
}

Host.Wait(0.1f);
Show("Equipped by EquipItems", equipment);
Host.Click("RandomItem");
Show("After clicking EquipRandomItem", randomEquipment);
Host.Click("WeaponSlot");
Show("After clicking the weapon slot", equipment);
Host.Click("WeaponSlot");
Show("After clicking the weapon slot again", equipment);
