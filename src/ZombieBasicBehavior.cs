/*
 * Drives one spawned enemy as an integer state machine. Start instantiates a random prefab from
 * createThis as a child, and the enemy begins walking (state 2) with a 3-second timer. Each Update
 * turns toward the Player-tagged object and counts down stateChangerCD. When that timer goes
 * negative, it rolls the next state from per-state percentage tables. Every frame it then moves
 * and cross-fades the animation that matches zombieState. MetakPogodio and OnTriggerEnter react to
 * hits by setting the state and timer directly, with HPCD limiting how often HP drops, and Napad
 * starts an attack state and plays one random sound.
 */
using System;
using UnityEngine;

[Serializable]
public class ZombieBasicBehavior : MonoBehaviour
{
    /// <summary>
    /// Meanings as read in Update: 0 idle, 1 shamble, 2 walk and 12 run all move. 3 to 6 are fall,
    /// begin crawl, crawl and stand up. 7 is fallBack, followed by destruction. 8 and 9 are hit
    /// reactions, and 10 and 11 are attacks.
    /// </summary>
    public int zombieState = 0;
    public int newZombieState = 0;
    /// <summary>
    /// Seconds until the next state roll. Update resets it to 1.5 to 2.5 s unless a branch sets its
    /// own value.
    /// </summary>
    public float stateChangerCD = 0;
    public float rndNr = 0;
    public BoxCollider myBoxCollider;
    public GameObject blood;
    /// <summary>
    /// Hits remaining. A hit that lands at HP 1 switches to state 7 without decrementing.
    /// </summary>
    public int HP = 3;
    /// <summary>
    /// Seconds of hit immunity after a non-fatal hit. Update counts it down.
    /// </summary>
    public float HPCD = 0;
    public AudioClip zombiFX1;
    public AudioClip zombiFX2;
    public AudioClip zombiFX3;
    public AudioClip zombiFX4;
    public AudioClip zombiFX5;
    public AudioClip zombiFX6;
    public AudioClip zombiFX7;
    public AudioClip zombiFX8;
    public AudioClip zombiFX9;
    public AudioClip zombiFX10;
    private AudioClip zombiFX;
    private float random;
    public GameObject Zombie;
    public GameObject[] createThis;
    public GameObject gos;
    public float distance = 0;
    /// <summary>
    /// Napad does its work only while this is false, and nothing in this class sets it back.
    /// </summary>
    public bool napadKrenuo = false;
    public virtual void Napad()
    {
        if (!napadKrenuo)
        {
            // The float roll picks state 10 for values 0 to 1 and state 11 above 1, roughly an
            // even split.
            random = UnityEngine.Random.Range(0f, 2f);
            if ((random >= 0) && (random <= 1)) zombieState = 10;
            else zombieState = 11;
            UnityEngine.Object.Instantiate(blood,transform.position,transform.rotation);
            // Picks one of ten clips by the unit interval the roll lands in. For example, 3.4
            // falls in (3,4] and selects zombiFX4.
            random = UnityEngine.Random.Range(0f, 10f);
            if ((random > 0) && (random <= 1)) zombiFX = zombiFX1;
            if ((random > 1) && (random <= 2)) zombiFX = zombiFX2;
            if ((random > 2) && (random <= 3)) zombiFX = zombiFX3;
            if ((random > 3) && (random <= 4)) zombiFX = zombiFX4;
            if ((random > 4) && (random <= 5)) zombiFX = zombiFX5;
            if ((random > 5) && (random <= 6)) zombiFX = zombiFX6;
            if ((random > 6) && (random <= 7)) zombiFX = zombiFX7;
            if ((random > 7) && (random <= 8)) zombiFX = zombiFX8;
            if ((random > 8) && (random <= 9)) zombiFX = zombiFX9;
            if ((random > 9) && (random <= 10)) zombiFX = zombiFX10;
            // Each call gets a volume between 0.5 and 0.7. PlayOneShot lets the clip overlap other
            // sounds on the same source.
            audio.volume = UnityEngine.Random.Range(0.5f, 0.7f);
            audio.PlayOneShot(zombiFX);
            napadKrenuo = true;
        }
    }
    public virtual void Start()
    {
        gos = GameObject.FindGameObjectWithTag("Player");
        stateChangerCD = 3.0f;
        zombieState = 2;
        // Ceil(value * Length) - 1 yields an index. For example, with Length 3 and value 0.5,
        // ceil(1.5) = 2, giving index 1.
        rndNr = Mathf.Ceil(UnityEngine.Random.value * createThis.Length);
        rndNr = rndNr - 1;
        Zombie = (GameObject) UnityEngine.Object.Instantiate(createThis[(int) rndNr],transform.position,transform.rotation);
        // Parenting makes the model follow this object's LookAt and Translate. All animation calls
        // below target this child.
        Zombie.transform.parent = transform;
    }
    public virtual void Update()
    {
        // Facing the player every frame makes the local-z Translate calls below move toward the
        // player.
        transform.LookAt(gos.transform);
        distance = Vector3.Distance(transform.position, gos.transform.position);
        if (HPCD > 0) HPCD = HPCD - Time.deltaTime;
        stateChangerCD -= Time.deltaTime;
        if (stateChangerCD < 0)
        {
            stateChangerCD = 1.5f + UnityEngine.Random.value;
            // Only one block matches per roll, because zombieState changes only at the end. From
            // idle, a roll under 20 stays idle, 20 to 30 shambles, 30 to 60 walks and above 60
            // runs.
            if (zombieState == 0)
            {
                rndNr = UnityEngine.Random.value * 100;
                if (rndNr < 20) newZombieState = 0;
                if ((rndNr >= 20) && (rndNr <= 30)) newZombieState = 1;
                if ((rndNr > 30) && (rndNr <= 60)) newZombieState = 2;
                if ((rndNr > 60) && (rndNr <= 100)) newZombieState = 12;
            }
            if (zombieState == 1)
            {
                rndNr = UnityEngine.Random.value * 100;
                if (rndNr < 20) newZombieState = 0;
                if ((rndNr >= 20) && (rndNr <= 75)) newZombieState = 1;
                if ((rndNr > 80) && (rndNr <= 90)) newZombieState = 2;
                if ((rndNr > 90) && (rndNr <= 100)) newZombieState = 3;
                // From shamble, 75 to 80 goes to run, 80 to 90 to walk and 90 to 100 to falling.
                if ((rndNr > 75) && (rndNr <= 80)) newZombieState = 12;
            }
            if (zombieState == 12)
            {
                rndNr = UnityEngine.Random.value * 100;
                if ((rndNr > 0) && (rndNr <= 20)) newZombieState = 2;
                if ((rndNr > 20) && (rndNr <= 75)) newZombieState = 12;
                if ((rndNr > 75) && (rndNr <= 100))
                {
                    newZombieState = 3;
                    // Falling uses a short 0.5 s timer so the fall sequence advances quickly.
                    stateChangerCD = 0.5f;
                }
            }
            if (zombieState == 2)
            {
                rndNr = UnityEngine.Random.value * 100;
                if (rndNr < 20) newZombieState = 0;
                if ((rndNr >= 20) && (rndNr <= 60)) newZombieState = 1;
                if ((rndNr > 60) && (rndNr <= 80)) newZombieState = 2;
                if ((rndNr > 80) && (rndNr <= 90)) newZombieState = 12;
                if ((rndNr > 90) && (rndNr <= 100))
                {
                    newZombieState = 3;
                    stateChangerCD = 0.5f;
                }
            }
            // A fall always leads to begin-crawl (4). State 4 then splits evenly between crawling
            // (5) and standing up (6), with a 1 s timer for standing.
            if (zombieState == 3)
            {
                newZombieState = 4;
                stateChangerCD = 0.5f;
            }
            if (zombieState == 4)
            {
                rndNr = UnityEngine.Random.value * 100;
                if ((rndNr >= 0) && (rndNr <= 50)) newZombieState = 5;
                if ((rndNr > 50) && (rndNr <= 100))
                {
                    newZombieState = 6;
                    stateChangerCD = 1;
                }
            }
            if (zombieState == 5)
            {
                rndNr = UnityEngine.Random.value * 100;
                // Crawling repeats on 90% of rolls and stands up on the rest.
                if ((rndNr >= 0) && (rndNr <= 90)) newZombieState = 5;
                if ((rndNr > 90) && (rndNr <= 100))
                {
                    newZombieState = 6;
                    stateChangerCD = 1;
                }
            }
            // Stand-up and both hit reactions return to idle.
            if (zombieState == 6) newZombieState = 0;
            if (zombieState == 7)
            {
                // The state stays 7, the collider shrinks to zero size and the object is destroyed
                // 1.3 s later. The 10 s timer keeps this block from running again first.
                newZombieState = 7;
                myBoxCollider.size = new Vector3(0, 0, 0);
                UnityEngine.Object.Destroy(gameObject, 1.3f);
                stateChangerCD = 10;
            }
            if (zombieState == 8) newZombieState = 0;
            if (zombieState == 9) newZombieState = 0;
            if ((zombieState == 10) || (zombieState == 11))
            {
                // Ceil(value*2)+9 gives 10 for values up to 0.5 and 11 above, so attacks alternate
                // randomly every 0.5 s.
                newZombieState = (int) (Mathf.Ceil(UnityEngine.Random.value * 2) + 9);
                stateChangerCD = 0.5f;
            }
            zombieState = newZombieState;
        }
        // The IsPlaying checks stop CrossFade from being restarted every frame while the clip
        // already runs.
        if ((zombieState == 0) && !Zombie.animation.IsPlaying("idle")) Zombie.animation.CrossFade("idle", 0.3f);
        if (zombieState == 1)
        {
            // Translate without a space argument moves in local space. Shamble, walk and crawl
            // move at 1 unit per second.
            transform.Translate(0, 0, 1 * Time.deltaTime);
            if (!Zombie.animation.IsPlaying("shamble")) Zombie.animation.CrossFade("shamble", 0.3f);
        }
        if (zombieState == 2)
        {
            transform.Translate(0, 0, 1 * Time.deltaTime);
            if (!Zombie.animation.IsPlaying("walk")) Zombie.animation.CrossFade("walk", 0.3f);
        }
        if (((zombieState == 3) && !Zombie.animation.IsPlaying("fallToFace"))) Zombie.animation.CrossFade("fallToFace", 0.1f);
        if (((zombieState == 4) && !Zombie.animation.IsPlaying("beginToCrawl"))) Zombie.animation.CrossFade("beginToCrawl", 0.1f);
        if (zombieState == 5)
        {
            transform.Translate(0, 0, 1 * Time.deltaTime);
            if (!Zombie.animation.IsPlaying("crawl")) Zombie.animation.CrossFade("crawl", 0.1f);
        }
        if (((zombieState == 6) && !Zombie.animation.IsPlaying("standUp"))) Zombie.animation.CrossFade("standUp", 0.1f);
        if (((zombieState == 7) && !Zombie.animation.IsPlaying("fallBack"))) Zombie.animation.CrossFade("fallBack", 0.1f);
        if (((zombieState == 8) && !Zombie.animation.IsPlaying("hit1"))) Zombie.animation.CrossFade("hit1", 0.1f);
        if (((zombieState == 9) && !Zombie.animation.IsPlaying("hit2"))) Zombie.animation.CrossFade("hit2", 0.1f);
        if (((zombieState == 10) && !Zombie.animation.IsPlaying("attack1"))) Zombie.animation.CrossFade("attack1", 0.1f);
        if (((zombieState == 11) && !Zombie.animation.IsPlaying("attack2"))) Zombie.animation.CrossFade("attack2", 0.1f);
        if (zombieState == 12)
        {
            // Running moves at three times the speed of the other moving states.
            transform.Translate(0, 0, 3 * Time.deltaTime);
            if (!Zombie.animation.IsPlaying("run")) Zombie.animation.CrossFade("run", 0.3f);
        }
    }
    public virtual void MetakPogodio()
    {
        // Immunity window applied after each non-fatal hit.
        float blokada = 0.7f;
        UnityEngine.Object.Instantiate(blood,transform.position,transform.rotation);
        // At HP 1, the near-zero timer makes the next Update run the state-7 block at once. Above
        // 1 with immunity expired, it plays hit state 8 or 9, starts 0.7 s of immunity and
        // decrements HP. From HP 3, two spaced hits leave HP 1 and a third sets state 7. Hits
        // during immunity only spawn blood.
        if (HP == 1)
        {
            zombieState = 7;
            stateChangerCD = 0.01f;
        }
        if (HP > 1)
        {
            if (HPCD <= 0)
            {
                stateChangerCD = 0.7f;
                zombieState = (int) (7 + Mathf.Ceil(UnityEngine.Random.value * 2));
                HPCD = blokada;
                HP--;
            }
        }
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        float blokada = 0.7f;
        // Forces attack state 10 almost immediately. The != 10 check stops repeated contacts from
        // resetting the timer, and Update then keeps choosing attacks.
        if ((other.tag == "barrier") && (zombieState != 10))
        {
            Debug.Log("Barrier found");
            zombieState = 10;
            stateChangerCD = 0.01f;
        }
        // Matched by object name rather than tag. The damage rules are the same as in
        // MetakPogodio.
        if (other.name == "4Mace")
        {
            Debug.Break();
            UnityEngine.Object.Instantiate(blood,transform.position,transform.rotation);
            if (HP == 1)
            {
                zombieState = 7;
                stateChangerCD = 0.01f;
            }
            if (HP > 1)
            {
                if (HPCD <= 0)
                {
                    stateChangerCD = 0.7f;
                    zombieState = (int) (7 + Mathf.Ceil(UnityEngine.Random.value * 2));
                    HPCD = blokada;
                    HP--;
                }
            }
        }
        // Applies the same damage rules to objects tagged explo.
        if (other.tag == "explo")
        {
            UnityEngine.Object.Instantiate(blood,transform.position,transform.rotation);
            if (HP == 1)
            {
                zombieState = 7;
                stateChangerCD = 0.01f;
            }
            if (HP > 1)
            {
                if (HPCD <= 0)
                {
                    stateChangerCD = 0.7f;
                    zombieState = (int) (7 + Mathf.Ceil(UnityEngine.Random.value * 2));
                    HPCD = blokada;
                    HP--;
                }
            }
        }
    }
}
