// The host's part: adds the plug-in as BepInEx does and uses what it registered.
using System;
using System.Linq;
using R2API;
using RoR2;
using RoR2.Projectile;
using RoR2.Skills;
using UnityEngine;

new GameObject("BepInEx_Manager").AddComponent<Auriel.Auriel>();
// EndFrame carries out the Destroy calls queued while the plug-in's Awake ran, so everything read
// below reflects them.
UnityEngine.Object.EndFrame();

foreach (BuffDef buff in ContentAddition.added.OfType<BuffDef>())
    Console.WriteLine($"buff {buff.name}: stacks {buff.canStack}, debuff {buff.isDebuff}");
foreach (GameObject p in ContentAddition.added.OfType<GameObject>())
    Console.WriteLine($"projectile {p.name}: speed {p.GetComponent<ProjectileSimple>().desiredForwardSpeed}, ghost {p.GetComponent<ProjectileController>().ghostPrefab.name}");

// Single throws unless exactly one SkillDef was registered.
var slot = new GenericSkill { skillDef = ContentAddition.added.OfType<SkillDef>().Single(), stock = 1 };
var body = new CharacterBody { healthComponent = new HealthComponent { health = 100 } };
var master = new CharacterMaster { body = body, inventory = new Inventory() };
// Constructing the controller is enough to add it to the static
// PlayerCharacterMasterController.instances list.
new PlayerCharacterMasterController { master = master };
Console.Write($"{slot.skillDef.name} can run: body alive {slot.CanExecute()}");
master.body = null;
Console.Write($", no body {slot.CanExecute()}");
master.body = body;
// Zero health makes HealthComponent.alive false, since it needs health above zero.
body.healthComponent.health = 0;
master.inventory.items.Add(RoR2Content.Items.ExtraLife);
Console.Write($", dead with an extra life {slot.CanExecute()}");
master.inventory.items.Clear();
Console.WriteLine($", dead with none {slot.CanExecute()}");
