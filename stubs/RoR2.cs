// Stand-in for the game's types.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RoR2
{
    public class BuffDef : ScriptableObject { public Sprite iconSprite; public Color buffColor; public bool canStack, isDebuff; public EliteDef eliteDef; }

    public class EliteDef : ScriptableObject { }
    public class ItemDef : ScriptableObject { }

    public static class RoR2Content { public static class Items { public static readonly ItemDef ExtraLife = new ItemDef(); } }
    public static class DLC1Content { public static class Items { public static readonly ItemDef ExtraLifeVoid = new ItemDef(); } }

    public class Inventory : MonoBehaviour
    {
        public readonly List<ItemDef> items = new List<ItemDef>();
        public int GetItemCount(ItemDef item) => items.Count(i => i == item);
    }

    public class HealthComponent : MonoBehaviour { public float health; public bool alive => health > 0; }

    public class CharacterBody : MonoBehaviour { public HealthComponent healthComponent; }

    public class CharacterMaster : MonoBehaviour { public CharacterBody body; public Inventory inventory; public CharacterBody GetBody() => body; }

    public class PlayerCharacterMasterController : MonoBehaviour
    {
        public static readonly List<PlayerCharacterMasterController> instances = new List<PlayerCharacterMasterController>();
        public CharacterMaster master;
        /// <summary>
        /// Joins on construction and never leaves; the game's controllers join on enable and leave
        /// on disable.
        /// </summary>
        public PlayerCharacterMasterController() { instances.Add(this); }
    }

    public class GenericSkill : MonoBehaviour
    {
        public Skills.SkillDef skillDef;
        public int stock;
        public bool CanExecute() => skillDef.CanExecute(this);
        public bool IsReady() => skillDef.IsReady(this);
    }
}

namespace RoR2.Skills
{
    public class SkillDef : ScriptableObject
    {
        /// <summary>
        /// Only stock counts here; the game's SkillDef also checks required stock and the slot's
        /// state machine.
        /// </summary>
        public virtual bool CanExecute(GenericSkill skillSlot) => skillSlot.stock > 0;
        public virtual bool IsReady(GenericSkill skillSlot) => skillSlot.stock > 0;
    }
}

namespace RoR2.Projectile
{
    public class ProjectileController : MonoBehaviour { public GameObject ghostPrefab; public float procCoefficient; }
    public class ProjectileSimple : MonoBehaviour { public float desiredForwardSpeed, lifetime; }
    public class RadialForce : MonoBehaviour { public float radius, damping, forceMagnitude, forceCoefficientAtEdge; }
    public class ProjectileDeployToOwner : MonoBehaviour { }
    public class ProjectileOverlapAttack : MonoBehaviour { public GameObject impactEffect; }
}

namespace RoR2.UI
{
    public class CrosshairController : MonoBehaviour { public SpritePosition[] spriteSpreadPositions = new SpritePosition[1]; public struct SpritePosition { } }
}
