// Scene cap2game1: PlanetHopping. The satellite starts on earth (x 0); planets every 12 units up
// to x 60 drift up and down; the black hole (level one) and neptune (level two) sit at x 70.
// Rocks drift between them; the sun lies behind earth, and the belts around the level are rocks
// too, so a satellite that misses everything is lost as well.
using EduUtils.GameUtil;
using UnityEngine;

public static partial class Scenes
{
    static void PlanetHopping()
    {
        var game = Obj("planet hopping").AddComponent<PlanetHopping>();
        game.lifeHUD = Game(3);
        game.bg = Clip("background", 60);
        game.goodFX = Clip("good");
        game.explosionFX = Clip("explosion");
        game.launchFX = Clip("launch");
        game.landFX = Clip("land");

        string[] names = { "earth", "mars", "jupiter", "saturn", "uranus", "venus" };
        game.planets = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Planets sit every 12 units along y 0: earth 0, mars 12, jupiter 24, saturn 36,
            // uranus 48, venus 60, each with a collider of radius 1.
            GameObject planet = game.planets[i] = Body(names[i], null, 12 * i, 0, 1);
            // Earth only gets RotateSpaceObject; mars, saturn and venus (odd i) get RotatePlanets;
            // jupiter and uranus get both MovePlanets and RotateSpaceObject.
            if (i == 0) planet.AddComponent<RotateSpaceObject>();
            else if (i % 2 == 1) planet.AddComponent<RotatePlanets>();
            else
            {
                planet.AddComponent<MovePlanets>();
                planet.AddComponent<RotateSpaceObject>();
            }
        }
        // Earth's collider becomes a trigger; the other planets keep solid colliders.
        game.planets[0].GetComponent<CircleCollider2D>().isTrigger = true;

        // The satellite is a child of earth, 1.2 units to its right (world x 1.2 while earth is at
        // 0), with a collider of radius 0.3.
        GameObject satellite = game.satellite = Body("satellite", game.planets[0], 1.2f, 0, 0.3f);
        game.satelliteRigidbody = satellite.AddComponent<Rigidbody2D>();
        // Kinematic, so the body is not moved by gravity or forces.
        game.satelliteRigidbody.isKinematic = true;
        // The arrow is the satellite's child, 0.8 ahead of it, so it moves with it.
        game.arrow = Obj("arrow", satellite, 0.8f, 0);

        game.sun = Body("sun", null, -8, 0, 2);
        game.sun.AddComponent<RotateSpaceObject>();
        // Black hole and neptune share x 70; neptune starts hidden, and both get trigger colliders
        // below.
        game.blackHole = Body("black hole", null, 70, 0, 1);
        game.neptune = Body("neptune", null, 70, 0, 1);
        game.neptune.SetActive(false);
        foreach (GameObject target in new[] { game.blackHole, game.neptune })
        {
            target.GetComponent<CircleCollider2D>().isTrigger = true;
            target.AddComponent<RotateSpaceObject>();
        }

        // Level one is active and level two hidden, matching the two rock sets below.
        game.levels = new[] { Obj("level1"), Obj("level2", null, 0, 0, false) };
        game.rocks = new MultiDimensionalGameObjectArray[2];
        for (int level = 0; level < 2; level++)
        {
            // Level one gets three rocks and level two gets two (3 - level).
            game.rocks[level] = new MultiDimensionalGameObjectArray { elements = new GameObject[3 - level] };
            for (int r = 0; r < 3 - level; r++)
            {
                // Rock r sits at x 6 + 12·level + 24·r and y 4 - 8·r; level two's rocks land at
                // (18, 4) and (42, -4), between planets.
                GameObject rock = game.rocks[level].elements[r] = Body("rock", game.levels[level], 6 + 12 * level + 24 * r, 4 - 8 * r, 0.5f);
                // direction alternates 0, 1, 0 with r.
                rock.AddComponent<MoveRocks>().direction = r % 2;
            }
        }
        GameObject nearEnd = Body("rock near end", null, 65, -3, 0.5f);
        nearEnd.AddComponent<MoveRocks>();
        // The belts frame the field: top and bottom at y 8.5 and -8.5 span x -20 to 80, and the
        // end and start walls at x 80 and -20 span y -9 to 9.
        game.nearEndRocks = new[] { nearEnd, Belt("belt top", 30, 8.5f, 100, 1), Belt("belt bottom", 30, -8.5f, 100, 1), Belt("belt end", 80, 0, 1, 18), Belt("belt start", -20, 0, 1, 18) };

        game.goodEffectPrefab = Effect("sparkles");
        game.explosionEffectPrefab = Effect("explosion");

        GameObject camera = Obj("camera");
        // The camera stands at z -10, in front of the z 0 plane where every body lies.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        follow.mainScript = game;
        follow.satelliteTransform = satellite.transform;
    }

    /// <summary>
    /// An object placed as Obj places it, with a CircleCollider2D of the given radius.
    /// </summary>
    static GameObject Body(string name, GameObject parent, float x, float y, float radius)
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<CircleCollider2D>().radius = radius;
        return g;
    }

    /// <summary>
    /// A root object with a width by height box collider centred on (x, y).
    /// </summary>
    static GameObject Belt(string name, float x, float y, float width, float height)
    {
        GameObject g = Obj(name, null, x, y);
        g.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return g;
    }
}
