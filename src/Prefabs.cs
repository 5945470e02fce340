/*
 * Builds the character's buff, projectiles, effects and crosshair by loading game assets through
 * Addressables, cloning them and changing their settings, then storing the results in static
 * fields. Ghost prefabs are built before the projectiles that reference them, and projectile2 is
 * cloned from the finished projectile so it inherits its setup. CreatePrefabs reads
 * Auriel.crosshairSize and Auriel.MainAssetBundle, so both must be set before it runs. It also
 * writes Auriel.crownBuff.
 */
using R2API;
using RoR2;
using RoR2.Projectile;
using RoR2.UI;
using System;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Auriel
{
    class Prefabs
    {
        public static GameObject projectile;
        public static GameObject projectileGhost;
        public static GameObject projectile2;
        public static GameObject projectileGrav;
        public static GameObject projectileGravInst;
        public static GameObject projectileGravInstGhost;
        public static GameObject healghost;
        public static GameObject healghost2;
        public static GameObject laserEffect;
        public static GameObject Crosshair;

        /// <summary>
        /// WaitForCompletion blocks the caller until the asset has loaded, so each call returns the
        /// asset directly instead of a pending handle.
        /// </summary>
        public static T Load<T>(string path)
        {
           return Addressables.LoadAssetAsync<T>(path).WaitForCompletion();
        }

        public static void CreatePrefabs()
        {
            // The buff is stackable and not a debuff. It is registered with R2API and exposed
            // through Auriel.crownBuff.
            BuffDef bdGentle = ScriptableObject.CreateInstance<BuffDef>();
            bdGentle.name = "BestowHope";
            bdGentle.iconSprite = Load<Sprite>("RoR2/Base/Grandparent/texBuffOverheat.tif");
            bdGentle.buffColor = Auriel.characterColor;
            bdGentle.canStack = true;
            bdGentle.isDebuff = false;
            bdGentle.eliteDef = null;
            R2API.ContentAddition.AddBuffDef(bdGentle);
            Auriel.crownBuff = bdGentle;

            // The third argument of InstantiateClone is false here, so this purely visual clone is
            // not registered for networking.
            laserEffect = PrefabAPI.InstantiateClone(Load<GameObject>("RoR2/DLC1/MajorAndMinorConstruct/LaserMajorConstruct.prefab"), "AurielLaserEffect", false);
            // Renderers are matched by their exact child names. Three are hidden, and the flare is
            // scaled down to 0.65.
            foreach (ParticleSystemRenderer renderer in laserEffect.GetComponentsInChildren<ParticleSystemRenderer>())
            {
                String name = renderer.name;
                if (name == "Hexagon" || name == "AreaIndicator" || name == "Fire, Electric")
                {
                    renderer.enabled = false;
                }

                if (name == "Flare (1)")
                {
                    renderer.transform.localScale = Vector3.one * 0.65f;
                }

            }

            projectileGravInstGhost = PrefabAPI.InstantiateClone(Load<GameObject>("RoR2/Base/Grandparent/GrandparentGravSphereGhost.prefab"), "AurielProjectileGravInstGhost", false);
            foreach (ParticleSystemRenderer renderer in projectileGravInstGhost.GetComponentsInChildren<ParticleSystemRenderer>())
            {
                String name = renderer.name;

                if (name == "Goo, Drip")
                {
                    renderer.enabled = false;
                }

                if (name == "SoftGlow, Backdrop")
                {
                    renderer.transform.localScale = Vector3.one * 0.3f;
                }
            }

            // This clone omits the third argument and so keeps the default networking
            // registration, unlike the ghost above.
            projectileGravInst = PrefabAPI.InstantiateClone(Load<GameObject>("RoR2/Base/Grandparent/GrandparentGravSphere.prefab"), "AurielProjectileGravInst");
            // The material is copied, so setting its remap texture does not change the shared
            // base-game material.
            Material mat = new Material(Load<Material>("RoR2/Base/Grandparent/matGrandparentGravArea.mat"));
            mat.SetTexture("_RemapTex", Load<Texture2D>("RoR2/Base/Common/ColorRamps/texRampGrandparent.png"));
            projectileGravInst.GetComponentInChildren<MeshRenderer>().sharedMaterials = new Material[]
            {
                mat,
                Load<Material>("RoR2/DLC1/MajorAndMinorConstruct/matMajorConstructAreaIndicator.mat")
            };
            ProjectileController controller = projectileGravInst.GetComponent<ProjectileController>();
            controller.ghostPrefab = projectileGravInstGhost;
            ProjectileSimple gravSimple = projectileGravInst.GetComponent<ProjectileSimple>();
            RadialForce gravForce = projectileGravInst.GetComponent<RadialForce>();
            // The sphere travels at 10 units per second for 4 seconds, so it stops after about 40
            // units.
            gravSimple.desiredForwardSpeed = 10f;
            gravSimple.lifetime = 4f;
            gravForce.radius = 25f;
            gravForce.damping = 0.5f;
            // The negative magnitude pulls bodies inward across the 25-unit radius, and the edge
            // coefficient of 0.5 halves the pull at the rim.
            gravForce.forceMagnitude = -9000;
            gravForce.forceCoefficientAtEdge = 0.5f;

            projectileGhost = PrefabAPI.InstantiateClone(Load<GameObject>("RoR2/Base/MagmaWorm/MagmaOrbGhost.prefab"), "AurielProjectileGhost");
            projectileGhost.AddComponent<NetworkIdentity>();
            foreach (ParticleSystem system in projectileGhost.GetComponentsInChildren<ParticleSystem>())
            {
                var main = system.main;
                // A simulation speed of 3 plays every particle system in the ghost three times
                // faster.
                main.simulationSpeed = 3;
            }

            projectile = PrefabAPI.InstantiateClone(Load<GameObject>("RoR2/Base/Commando/FMJRamping.prefab"), "AurielProjectile");
            // DestroyImmediate removes the component from the prefab at once, so the component is
            // gone before the projectile is configured.
            UnityEngine.Object.DestroyImmediate(projectile.GetComponent<ProjectileDeployToOwner>());
            ProjectileOverlapAttack overlapAttack = projectile.GetComponent<ProjectileOverlapAttack>();
            ProjectileController aurielController = projectile.GetComponent<ProjectileController>();
            aurielController.procCoefficient = 1f;
            aurielController.ghostPrefab = projectileGhost;
            ProjectileSimple aurielSimple = projectile.GetComponent<ProjectileSimple>();
            // At 140 units per second for 0.65 seconds, the projectile covers about 91 units
            // before expiring.
            aurielSimple.desiredForwardSpeed = 140f;
            aurielSimple.lifetime = 0.65f;
            overlapAttack.impactEffect = Load<GameObject>("RoR2/Base/FireballsOnHit/FireMeatBallExplosion.prefab");

            // The clone copies the ghost, proc coefficient and impact effect set above; only its
            // speed and lifetime are changed afterwards.
            projectile2 = PrefabAPI.InstantiateClone(projectile, "AurielProjectile2", true);
            ProjectileSimple aurielSimple2 = projectile2.GetComponent<ProjectileSimple>();
            // At 300 units per second for 0.8 seconds, the range is about 240 units.
            aurielSimple2.desiredForwardSpeed = 300f;
            aurielSimple2.lifetime = 0.8f;
            // Only these three projectiles are registered as content; the ghosts and the laser
            // effect are not registered.
            R2API.ContentAddition.AddProjectile(projectile);
            R2API.ContentAddition.AddProjectile(projectile2);
            R2API.ContentAddition.AddProjectile(projectileGravInst);

            Crosshair = PrefabAPI.InstantiateClone(Load<GameObject>("RoR2/Base/UI/StandardCrosshair.prefab"), "AurielCrosshair", false);

            // Remove old crosshair
            UnityEngine.Object.Destroy(Crosshair.GetComponent<RawImage>());
            // Destroy is deferred to the end of the frame, so iterating the children while
            // destroying them does not disturb the loop.
            foreach (Transform child in Crosshair.transform) UnityEngine.Object.Destroy(child.gameObject);

            CrosshairController crosshairController = Crosshair.GetComponent<CrosshairController>();
            // An empty spread array leaves the controller with no sprites to reposition, since the
            // old children are being removed.
            crosshairController.spriteSpreadPositions = new CrosshairController.SpritePosition[0];

            // Create a new image for it
            var crosshairImage = new GameObject("CrosshairImage", new Type[] { typeof(RectTransform)});
            var rt = (RectTransform)crosshairImage.transform;
            rt.localPosition = new Vector2(0f, 0f);


            // Set its size
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Auriel.crosshairSize.Value);
            rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Auriel.crosshairSize.Value);

            // Set its parent
            crosshairImage.transform.SetParent(Crosshair.transform);

            // Add image component
            var image = crosshairImage.AddComponent<Image>();
            // The sprite comes from the mod's own asset bundle, loaded by the name "crosshair".
            image.sprite = Auriel.MainAssetBundle.LoadAsset<Sprite>("crosshair");
        }
    }
}
