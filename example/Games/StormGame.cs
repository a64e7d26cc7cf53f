/*
 * Builds the storm scene: a CloudController with sounds, lives and cloud prefab, a thin strike
 * zone, the pelican, and a pointer-following shield that owns the progress bar.
 */
using UnityEngine;

/// <summary>
/// Storm: clouds cross above a strike zone over the pelican; the shield follows the pointer and
/// catches the lightning on its way down to (0, -5).
/// </summary>
public static class StormGame
{
    public static CloudController Build()
    {
        CloudController main = Parts.Obj<CloudController>("SCRIPT");
        main.lifeHud = Parts.Lives(3);
        main.ThunderFX = new[] { Parts.Clip("thunder1", 1), Parts.Clip("thunder2", 1) };
        main.GoodFX = Parts.Clip("good");
        main.BadFX = Parts.Clip("bad");
        main.minY = 2;
        main.maxY = 4;
        main.waitTime = 4;

        GameObject thunder = Parts.Obj("thunder");
        thunder.tag = "thunder";
        // The bolt is a small 0.5 x 0.5 trigger.
        BoxCollider2D bolt = thunder.AddComponent<BoxCollider2D>();
        bolt.isTrigger = true;
        bolt.size = new Vector2(0.5f, 0.5f);
        GameObject cloud = Parts.Obj("cloud");
        BoxCollider2D body = cloud.AddComponent<BoxCollider2D>();
        body.isTrigger = true;
        body.size = new Vector2(2, 1);
        // Each cloud carries its own CloudCollision with the thunder prefab and a particle effect.
        CloudCollision collision = cloud.AddComponent<CloudCollision>();
        collision.ThunderEffect = Host.MakePrefab(thunder);
        collision.CloudThunder = Parts.Effect("Toon Bzz 01 PS", 1);
        collision.volumeIndex = 0.5f;
        main.Cloud = Host.MakePrefab(cloud);

        // Centred at y 3 and 4 tall, the zone spans y 1 to 5. That covers the cloud height range
        // of 2 to 4 set above.
        BoxCollider2D zone = Parts.Obj<BoxCollider2D>("StrikeZone", null, 0, 3);
        zone.isTrigger = true;
        zone.size = new Vector2(0.5f, 4);
        Parts.Sequence("Pelican", null, 3, 0, -5);

        Transform bar = Parts.Obj("Barr", null, -4, 4.5f).transform;
        // Bar starts at x scale 0, empty.
        bar.localScale = new Vector3(0, 1, 1);
        ShieldController shield = Parts.Obj<ShieldController>("shield");
        // Here the shield, not the main script, is given the bar and its step of 0.25.
        shield.Barr = bar;
        shield.IncreaseIndex = 0.25f;
        BoxCollider2D guard = shield.gameObject.AddComponent<BoxCollider2D>();
        guard.isTrigger = true;
        guard.size = new Vector2(2, 0.5f);
        // CamController sits on the shield itself, so the shield is what follows the pointer.
        shield.gameObject.AddComponent<CamController>().canFollow = true;
        return main;
    }
}
