/*
 * xUnit tests that write a settings file with crosshair size 48, start the plug-in once in the
 * static constructor, then inspect what its Awake built and registered. Every fact reads the same
 * statics and the process-wide ContentAddition list, so that one setup fixes their order and
 * contents.
 */
using System.IO;
using System.Linq;
using Auriel;
using R2API;
using RoR2;
using RoR2.Projectile;
using RoR2.UI;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Xunit;
using static Auriel.Prefabs;

public class PluginTests
{
    // Starts the plug-in once, as the host does, with a setting in its .cfg file.
    static PluginTests()
    {
        Directory.CreateDirectory("BepInEx/config");
        // Crosshair Size = 48 replaces the default 32 that Awake binds; Bind splits the line at
        // '=' and converts the trimmed 48 to float.
        File.WriteAllText("BepInEx/config/com.auriel.Auriel.cfg", "[Crosshair]\nCrosshair Size = 48\n");
        new GameObject("BepInEx_Manager").AddComponent<Auriel.Auriel>();
        // EndFrame applies Destroy calls queued during setup, so parts removed that way are
        // already absent when the facts check them.
        UnityEngine.Object.EndFrame();
    }

    /// <summary>
    /// Lists renderers, the prefab's own first and then each child's depth-first, as name, enabled
    /// and localScale.x, for example 'Beam True 1'.
    /// </summary>
    static string[] Parts(GameObject prefab) =>
        prefab.GetComponentsInChildren<Renderer>().Select(r => $"{r.name} {r.enabled} {r.transform.localScale.x}").ToArray();

    [Fact]
    public void StartRegistersTheBuffProjectilesAndReviveSkill()
    {
        // Order counts: these four must be the first registrations, and the revive definition,
        // added at the end of Awake, must be the last.
        Assert.Equal(new UnityEngine.Object[] { Auriel.Auriel.crownBuff, projectile, projectile2, projectileGravInst }, ContentAddition.added.Take(4));
        Assert.IsType<RezSkillDef>(ContentAddition.added.Last());
        Assert.Equal(Auriel.Auriel.characterColor, Auriel.Auriel.crownBuff.buffColor);
    }

    [Fact]
    public void ShotsShareTheFastGhostAndFlyStraight()
    {
        foreach (var (shot, speed, lifetime) in new[] { (projectile, 140f, 0.65f), (projectile2, 300f, 0.8f) })
        {
            var simple = shot.GetComponent<ProjectileSimple>();
            Assert.Equal((speed, lifetime, projectileGhost), (simple.desiredForwardSpeed, simple.lifetime, shot.GetComponent<ProjectileController>().ghostPrefab));
            Assert.EndsWith("FireMeatBallExplosion.prefab", shot.GetComponent<ProjectileOverlapAttack>().impactEffect.name);
            // Null means no such component is in the parts list, whether never added or removed
            // when EndFrame applied a Destroy.
            Assert.Null(shot.GetComponent<ProjectileDeployToOwner>());
        }

        Assert.NotNull(projectileGhost.GetComponent<NetworkIdentity>());
        // The first ParticleSystem found, the ghost's own before its children's, must run at three
        // times the default speed of 1.
        Assert.Equal(3, projectileGhost.GetComponentInChildren<ParticleSystem>().main.simulationSpeed);
    }

    [Fact]
    public void GravityOrbGetsItsOwnMaterialAndPull()
    {
        Material[] materials = projectileGravInst.GetComponentInChildren<MeshRenderer>().sharedMaterials;
        Assert.NotSame(Load<Material>(materials[0].name), materials[0]);
        Assert.Equal(new[] { "matGrandparentGravArea", "matMajorConstructAreaIndicator" }, materials.Select(m => Path.GetFileNameWithoutExtension(m.name)));
        Assert.Equal(new[] { "Goo, Drip False 1", "SoftGlow, Backdrop True 0.3" }, Parts(projectileGravInstGhost));
        var simple = projectileGravInst.GetComponent<ProjectileSimple>();
        var force = projectileGravInst.GetComponent<RadialForce>();
        Assert.Equal((10f, 4f, 25f, 0.5f, -9000f, 0.5f),
            (simple.desiredForwardSpeed, simple.lifetime, force.radius, force.damping, force.forceMagnitude, force.forceCoefficientAtEdge));
    }

    [Fact]
    public void LaserEffectHidesThreePartsAndShrinksTheFlare()
    {
        Assert.Equal(new[] { "Hexagon False 1", "AreaIndicator False 1", "Fire, Electric False 1", "Flare (1) True 0.65", "Beam True 1" }, Parts(laserEffect));
    }

    [Fact]
    public void CrosshairIsReplacedByTheBundleImageAtTheSetSize()
    {
        Assert.Null(Crosshair.GetComponent<RawImage>());
        Assert.Empty(Crosshair.GetComponent<CrosshairController>().spriteSpreadPositions);
        // Enumerating a Transform walks its children, so Single demands exactly one child, and the
        // cast demands that it be a RectTransform.
        var image = (RectTransform)Assert.Single(Crosshair.transform);
        Assert.Equal(new Vector2(48, 48), image.sizeDelta);
        Assert.Equal("crosshair", image.gameObject.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ReviveRunsOnlyWhileAPlayerIsDeadWithNoExtraLife()
    {
        // The instances list is static and shared, so it is emptied first for the opening check to
        // see no player.
        PlayerCharacterMasterController.instances.Clear();
        var slot = new GenericSkill { skillDef = ContentAddition.added.OfType<RezSkillDef>().Single(), stock = 1 };
        var body = new CharacterBody { healthComponent = new HealthComponent { health = 1 } };
        var master = new CharacterMaster { body = body, inventory = new Inventory() };
        void Runs(bool expected) => Assert.Equal((expected, expected), (slot.CanExecute(), slot.IsReady()));

        Runs(false);
        new PlayerCharacterMasterController { master = master };
        Runs(false);
        master.body = null;
        Runs(true);
        master.body = body;
        body.healthComponent.health = 0;
        Runs(true);
        foreach (ItemDef life in new[] { RoR2Content.Items.ExtraLife, DLC1Content.Items.ExtraLifeVoid })
        {
            master.inventory.items.Add(life);
            Runs(false);
            master.inventory.items.Clear();
        }

        // The player is still dead with no extra life here, so zero stock alone must stop the
        // skill.
        slot.stock = 0;
        Runs(false);
    }
}
