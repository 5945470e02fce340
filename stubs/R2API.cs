// Stand-in for R2API; there is no network here.
using System.Collections.Generic;
using RoR2;
using RoR2.Skills;
using UnityEngine;

namespace R2API
{
    public static class ContentAddition
    {
        public static readonly List<Object> added = new List<Object>();
        public static void AddBuffDef(BuffDef buffDef) => added.Add(buffDef);
        public static void AddProjectile(GameObject projectile) => added.Add(projectile);
        public static void AddSkillDef(SkillDef skillDef) => added.Add(skillDef);
    }

    public static class PrefabAPI
    {
        /// <summary>
        /// registerNetwork is ignored; R2API registers the clone with the network when true.
        /// </summary>
        public static GameObject InstantiateClone(GameObject prefab, string name, bool registerNetwork = true)
        {
            GameObject clone = Object.Instantiate(prefab);
            clone.name = name;
            return clone;
        }
    }
}
