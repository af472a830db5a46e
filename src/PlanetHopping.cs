/*
 * Runs a two-level launch game. The satellite sits on a planet until a click or Space fires it
 * toward the arrow, then flies at constant speed until it hits a planet, a hazard or a goal. Start
 * hooks collision handlers on the planets, rocks, sun, black hole and Neptune. The shared flag
 * isSatelliteInOrbit controls launching here and camera following in CameraFollow. A landing
 * parents the satellite to the planet it hit, hazards explode it and cost a life, the black hole
 * leads to level two, and Neptune wins the game.
 */
using System;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;

public class PlanetHopping : GeografieGameScript
{

    public LifeHUD lifeHUD;

    public AudioClip bg;
    public AudioClip goodFX;
    public AudioClip explosionFX;
    public AudioClip launchFX;
    public AudioClip landFX;

    public GameObject[] levels;

    /// <summary>
    /// The flying satellite is held at this speed in every LateUpdate, whatever direction the
    /// physics gives it.
    /// </summary>
    public float constantVelocity = 10;

    public GameObject satellite;
    public Rigidbody2D satelliteRigidbody;
    public GameObject arrow;

    public GameObject sun;
    public GameObject blackHole;
    public GameObject neptune;

    public GameObject[] planets;

    public MultiDimensionalGameObjectArray[] rocks;
    public GameObject[] nearEndRocks;

    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner explosionEffectPrefab;

    public bool canClick;

    /// <summary>
    /// Index into levels; StartLevelTwo moves it from 0 to 1.
    /// </summary>
    int currentLevel;

    int planetIndex;

    [HideInInspector]
    public bool isSatelliteInOrbit = true;

    SoundManager sManager;

    SoundClip goodFXClip;

    SoundClip explosionFXClip;

    SoundClip launchFXClip;

    SoundClip landFXClip;

    SoundClip bgClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        bgClip = sManager.addSound(bg, "BACKGROUND");
        goodFXClip = sManager.addSound(goodFX, "SFX");
        explosionFXClip = sManager.addSound(explosionFX, "SFX");
        launchFXClip = sManager.addSound(launchFX, "SFX");
        landFXClip = sManager.addSound(landFX, "SFX");

        bgClip.RelativeVolume = 0.126f ;
        sManager.Play(bgClip).loop = true;

        foreach (var planet in planets)
        {
            planet.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += PlanetColliderEntered;
        }

        for (int i = 0; i < rocks.Length; i++)
        {
            for (int j = 0; j < rocks[i].Length; j++)
            {
                rocks[i].elements[j].GetOrAddComponent<ColliderEventSystem>().ColliderEntered += BadColliderEntered;
            }
            
        }


        foreach (var rock in nearEndRocks)
        {
            rock.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += BadColliderEntered;
        }

        sun.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += BadColliderEntered;
        // The goals use trigger events, while the planets and hazards use collision events.
        blackHole.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += BlackHoleEntered;
        neptune.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += NeptuneColliderEntered;

        putQ();
    }

    void NeptuneColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Unsubscribing makes the win run once, even if the trigger fires again during the final
        // tween.
        neptune.GetOrAddComponent<ColliderEventSystem>().TriggerEntered -= NeptuneColliderEntered;

        sManager.Play(goodFXClip);
        canClick = false;
        isSatelliteInOrbit = true;
        // Made kinematic, the body no longer reacts to physics while the tween moves it.
        satelliteRigidbody.isKinematic = true;

        Instantiate(goodEffectPrefab, neptune.transform.position, Quaternion.identity);


        satellite.transform.DOMove(blackHole.transform.position, 2f).SetEase(Ease.Linear).OnComplete(EndGame);

    }

    void EndGame()
    {

        Debug.Log("END GAME GOOD");

        // All tweens, including the moving planets and rocks, are stopped before die(1).
        DOTween.KillAll();
        die(1);
        
    }

    void BadColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        
        // Only the satellite sets off an explosion; other bodies touching a hazard are ignored.
        if (other.gameObject == satellite)
        {
            Debug.Log("BAD HIT");
            sManager.Play(explosionFXClip);

            // Hiding the satellite stops further hits until ExplosionEffectDone chooses between a
            // respawn and game over.
            satellite.SetActive(false);

            var effect = Instantiate(explosionEffectPrefab, other.transform.position, Quaternion.identity);
            effect.ParticleSystemDone += ExplosionEffectDone;
        }
    }

    void BlackHoleEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        // The handler removes itself so entering the black hole counts only once.
        blackHole.GetOrAddComponent<ColliderEventSystem>().TriggerEntered -= BlackHoleEntered;

        sManager.Play(goodFXClip);
        isSatelliteInOrbit = true;

        satelliteRigidbody.velocity = Vector2.zero;
        satelliteRigidbody.angularVelocity = 0;
        satelliteRigidbody.isKinematic = true;

        Instantiate(goodEffectPrefab, blackHole.transform.position, Quaternion.identity);

        // The satellite is pulled into the centre and shrunk to zero over two seconds, then
        // StartLevelTwo restores it.
        satellite.transform.DOMove(blackHole.transform.position, 2f).SetEase(Ease.Linear).OnComplete(StartLevelTwo);

        satellite.transform.DOScale(Vector2.zero, 2f).SetEase(Ease.Linear);

    }

    /// <summary>
    /// Only planets[0] becomes a trigger, so the restored satellite can rest inside its collider
    /// while the other planets stay solid for landings.
    /// </summary>
    void StartLevelTwo()
    {

        for (int i = 0; i < planets.Length; i++)
        {
            planets[i].GetComponent<CircleCollider2D>().isTrigger = (i == 0);
        }

        levels[currentLevel].SetActive(false);
        currentLevel++;
        // Needs levels to hold at least two entries.
        levels[currentLevel].SetActive(true);

        arrow.SetActive(true);

        satellite.transform.parent = planets[0].transform;
        satellite.transform.localPosition = new Vector3(1.3f,0,0);
        satellite.transform.localRotation = Quaternion.identity;

        satellite.transform.DOScale(new Vector3(0.76f, 0.76f, 0.76f), 0.1f).SetEase(Ease.Linear);

        Camera.main.transform.position = new Vector3(0, 0, -10);

        blackHole.SetActive(false);

        neptune.SetActive(true);
    }

    /// <summary>
    /// Runs when the explosion particles finish. With lives left, the satellite goes back on
    /// planets[0] at local x 1.2, the arrow is shown and the camera is reset to the start.
    /// </summary>
    void ExplosionEffectDone(ParticleSystemEvent target)
    {
        if (lifeHUD.decreaseLifes() == 0)
        {
            Debug.Log("END GAME BAD");
            canClick = false;

            die(0);

            return;
        }

        satellite.SetActive(true);
        arrow.SetActive(true);

        satellite.transform.parent = planets[0].transform;
        satellite.transform.localPosition = new Vector3(1.2f, 0, 0);
        satellite.transform.localRotation = Quaternion.identity;
        Camera.main.transform.position = new Vector3(0, 0, -10);
        satelliteRigidbody.isKinematic = true;
        isSatelliteInOrbit = true;

    }

    /// <summary>
    /// A collision with a solid planet is a landing: the satellite is stopped, parented to that
    /// planet and lined up with it.
    /// </summary>
    void PlanetColliderEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.gameObject == satellite)
        {
            sManager.Play(landFXClip);
            Debug.Log("Planet landed");

            isSatelliteInOrbit = true;

            satelliteRigidbody.velocity = Vector2.zero;
            satelliteRigidbody.angularVelocity = 0;
            satelliteRigidbody.isKinematic = true;

            arrow.SetActive(true);

            // eventTarget is the planet that was hit, so its index picks the new parent.
            planetIndex = Array.IndexOf(planets, eventTarget.gameObject);

            satellite.transform.parent = planets[planetIndex].transform;

            satellite.transform.localPosition = new Vector3(1f, 0, 0);

            CircleCollider2D satelliteCol = satellite.GetComponent<CircleCollider2D>();
            CircleCollider2D planetCol = planets[planetIndex].GetComponent<CircleCollider2D>();

            // All planets turn solid, then only the landing planet becomes a trigger, so it does
            // not push against the satellite resting on it.
            foreach (var planet in planets)
            {
                planet.GetComponent<CircleCollider2D>().isTrigger = false;
            }

            planetCol.isTrigger = true;

            // Moves the satellite out by 0.01 local units at a time until its bounding box clears
            // the planet's. Example: with an overlap of 0.05, and local units equal to world
            // units, about five steps are taken.
            while (satelliteCol.bounds.Intersects(planetCol.bounds))
            {
                satellite.transform.localPosition = new Vector3(satellite.transform.localPosition.x + 0.01f, satellite.transform.localPosition.y, satellite.transform.localPosition.z);
            }

            
            satellite.transform.localRotation = Quaternion.identity;

        }
    }

    void putQ()
    {
 
        canClick = true;
    }

    void Update () {

        // Input is ignored while the satellite is outside the vertical band from -4.93 to 4.96.
        if (satellite.transform.position.y < -4.93f || satellite.transform.position.y > 4.96f)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
        {

            // Launches only from orbit, so presses during flight do nothing.
            if (isSatelliteInOrbit && canClick)
            {

                sManager.Play(launchFXClip);

                isSatelliteInOrbit = false;

                // Detaching from the planet lets the rigidbody move freely in world space.
                satellite.transform.parent = null;

                satelliteRigidbody.isKinematic = false;

                // Fired from the satellite's position toward the arrow's position.
                Geom.launchObj(satellite, satellite.transform.position, arrow.transform.position, 400);

                arrow.SetActive(false);
                // The start planet is still a trigger, so the satellite can leave it. After 0.2
                // seconds all planets turn solid, so touching any of them, the start planet
                // included, counts as a landing.
                Invoke("SetTriggersFalse", 0.2f);
            }
        }
    }

    void SetTriggersFalse()
    {
        foreach (var planet in planets)
        {
            planet.GetComponent<CircleCollider2D>().isTrigger = false;
        }
    }

    private void LateUpdate()
    {
        // Rescales the velocity to constantVelocity and keeps its direction: (3, 4) normalizes to
        // (0.6, 0.8) and becomes (6, 8) with the default of 10, while a zero velocity stays zero.
        if (!isSatelliteInOrbit)
        {
            satelliteRigidbody.velocity = constantVelocity * satelliteRigidbody.velocity.normalized;
        }
    }

}
