/*
 * Plug-in whose Awake binds the crosshair size setting and loads the asset bundle embedded in the
 * assembly before building the prefabs, then registers a revive skill definition last.
 */
using BepInEx;
using BepInEx.Configuration;
using R2API;
using RoR2;
using UnityEngine;

namespace Auriel
{
    /// <summary>
    /// The GUID also names the settings file, BepInEx/config/com.auriel.Auriel.cfg, that Bind
    /// reads.
    /// </summary>
    [BepInPlugin("com.auriel.Auriel", "Auriel", "1.0.0")]
    public class Auriel : BaseUnityPlugin
    {
        public static Color characterColor = new Color(1f, 0.84f, 0.4f);
        public static BuffDef crownBuff;
        public static ConfigEntry<float> crosshairSize;
        public static AssetBundle MainAssetBundle;

        public void Awake()
        {
            crosshairSize = Config.Bind("Crosshair", "Crosshair Size", 32f, "Size of the crosshair image in pixels.");
            MainAssetBundle = AssetBundle.LoadFromStream(typeof(Auriel).Assembly.GetManifestResourceStream("Auriel.auriel"));
            Prefabs.CreatePrefabs();

            RezSkillDef rez = ScriptableObject.CreateInstance<RezSkillDef>();
            rez.name = "AurielRez";
            ContentAddition.AddSkillDef(rez);
        }
    }
}
