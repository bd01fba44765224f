/*
 * Runs a zombie as an integer state machine. Start spawns one random prefab from createThis as a
 * child. Update counts down stateChangerCD, and when it expires rolls the next state from a
 * per-state probability table. Each frame it then moves the object and cross-fades the animation
 * that matches the state. OnTriggerEnter and Napad force attack, hit or death states from outside.
 */
using UnityEngine;
public class zombimainmenu : MonoBehaviour {
/// <summary>
/// 0 idle, 1 shamble, 2 walk, 3–6 fall, crawl and stand up, 7 death, 8–9 hit, 10–11 attack, 12 run.
/// </summary>
public int zombieState;
/// <summary>
/// Applied only when stateChangerCD expires.
/// </summary>
public int newZombieState;
public float stateChangerCD;
public float rndNr;
public BoxCollider myBoxCollider;
public GameObject blood;
public int HP = 3;
/// <summary>
/// Seconds left before another explo hit can cost HP.
/// </summary>
public float HPCD;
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
public float distance;
public bool napadKrenuo;

/// <summary>
/// Acts only on its first call: picks attack 10 or 11, spawns blood, and plays one of ten clips
/// chosen by the unit slice a 0–10 roll lands in, e.g. 3.4 picks zombiFX4.
/// </summary>
public virtual void Napad() {
if(napadKrenuo == false) {
random = Random.Range(0f, 2f);
if(random >= 0 && random <= 1) {
zombieState = 10;
} else {
zombieState = 11;
}

Instantiate(blood, transform.position, transform.rotation);

random = Random.Range(0f, 10f);

if(random > 0 && random <= 1) {
zombiFX = zombiFX1;
}

if(random > 1 && random <= 2) {
zombiFX = zombiFX2;
}

if(random > 2 && random <= 3) {
zombiFX = zombiFX3;
}

if(random > 3 && random <= 4) {
zombiFX = zombiFX4;
}

if(random > 4 && random <= 5) {
zombiFX = zombiFX5;
}

if(random > 5 && random <= 6) {
zombiFX = zombiFX6;
}

if(random > 6 && random <= 7) {
zombiFX = zombiFX7;
}

if(random > 7 && random <= 8) {
zombiFX = zombiFX8;
}

if(random > 8 && random <= 9) {
zombiFX = zombiFX9;
}

if(random > 9 && random <= 10) {
zombiFX = zombiFX10;
}

audio.volume = Random.Range (0.5f, 0.7f);
audio.PlayOneShot(zombiFX);

napadKrenuo = true;
}
}

public virtual void Start() {
stateChangerCD = 3;
zombieState = 2;
// With 4 prefabs, a Random.value of 0.6 gives Ceil(2.4) - 1 = index 2.
rndNr = Mathf.Ceil(Random.value * createThis.Length);
rndNr -= 1;
Zombie = (GameObject)Instantiate(createThis[(int)rndNr], transform.position, transform.rotation);
// Parented so the model follows the Translate calls on this object.
Zombie.transform.parent = transform;
}

public virtual void Update() {
if(HPCD > 0) {
HPCD = HPCD - Time.deltaTime;
}
stateChangerCD -= Time.deltaTime;
if(stateChangerCD < 0) {
// 1.5–2.5 s by default; branches below may shorten it.
stateChangerCD = 1.5f + Random.value;
// Only one block runs per roll, since zombieState changes only after all of them.
if(zombieState == 0) {
rndNr = Random.value * 100;
if(rndNr < 20) {
newZombieState = 0;
}
if(rndNr >= 20 && rndNr <= 30) {
newZombieState = 1;
}
if(rndNr > 30 && rndNr <= 60) {
newZombieState = 2;
}
			if(rndNr > 60 && rndNr <= 100) {
				newZombieState = 12;
}
}
if(zombieState == 1) {
rndNr = Random.value * 100;
if(rndNr < 20) {
newZombieState = 0;
}
if(rndNr >= 20 && rndNr <= 75) {
newZombieState = 1;
}
if(rndNr > 80 && rndNr <= 90) {
newZombieState = 2;
}
if(rndNr > 90 && rndNr <= 100) {
newZombieState = 3;
}
			if(rndNr <= 80 && rndNr > 75) {
				newZombieState = 12;
}
}
		if(zombieState == 12) {
			rndNr = Random.value * 100;
			if(rndNr <= 20 && rndNr > 0) {
				newZombieState = 2;
			}
			if(rndNr > 20 && rndNr <= 75) {
				newZombieState = 12;
			}
			if(rndNr > 75 && rndNr <= 100) {
				newZombieState = 3;
				stateChangerCD = 0.5f;
			}
		}
if(zombieState == 2) {
rndNr = Random.value * 100;
if(rndNr < 20) {
newZombieState = 0;
}
if(rndNr >= 20 && rndNr <= 60) {
newZombieState = 1;
}
if(rndNr > 60 && rndNr <= 80) {
newZombieState = 2;
}

if(rndNr > 80 && rndNr <= 90) {
newZombieState = 12;
}

if(rndNr > 90 && rndNr <= 100) {
newZombieState = 3;
stateChangerCD = 0.5f;
}

}

// Falling always leads to the crawl start half a second later.
if(zombieState == 3) {
newZombieState = 4;
stateChangerCD = 0.5f;
}

if(zombieState == 4) {
rndNr = Random.value * 100;
if(rndNr >= 0 && rndNr <= 50) {
newZombieState = 5;
}

if(rndNr > 50 && rndNr <= 100) {
newZombieState = 6;
stateChangerCD = 1;
}
}

if(zombieState == 5) {
rndNr = Random.value * 100;
if(rndNr >= 0 && rndNr <= 90) {
newZombieState = 5;
}

if(rndNr > 90 && rndNr <= 100) {
newZombieState = 6;
stateChangerCD = 1;
}
}

if(zombieState == 6) {
newZombieState = 0;
}

// Terminal state: the collider is shrunk to zero size and the object is destroyed after 1.3 s,
// well before the 10 s timer.
if(zombieState == 7) {
newZombieState = 7;
myBoxCollider.size = new Vector3(0, 0, 0);
Destroy(gameObject, 1.3f);
stateChangerCD = 10;
}

if(zombieState == 8) {
newZombieState = 0;
}

if(zombieState == 9) {
newZombieState = 0;
}

// Ceil(value*2)+9 yields 10 or 11, so attacks only chain into attacks; leaving them needs
// OnTriggerEnter.
if(zombieState == 10 || zombieState == 11) {
newZombieState = (int)(Mathf.Ceil(Random.value * 2) + 9);
stateChangerCD = 0.5f;
}

zombieState = newZombieState;
}

if(zombieState == 0) {
// Checking IsPlaying first keeps the cross-fade from restarting the clip every frame.
if(Zombie.animation.IsPlaying("idle") == false) {
Zombie.animation.CrossFade("idle", 0.3f);
}
}

if(zombieState == 1) {
// Moves along local forward at 1 unit per second; running in state 12 uses 3.
transform.Translate(0, 0, 1 * Time.deltaTime);
if(Zombie.animation.IsPlaying("shamble") == false) {
Zombie.animation.CrossFade("shamble", 0.3f);
}
}

if(zombieState == 2) {
transform.Translate(0, 0, 1 * Time.deltaTime);
if(Zombie.animation.IsPlaying("walk") == false) {
Zombie.animation.CrossFade("walk", 0.3f);
}
}

if(zombieState == 3) {
if(Zombie.animation.IsPlaying("fallToFace") == false) {
Zombie.animation.CrossFade("fallToFace", 0.1f);
}
}

if(zombieState == 4) {
if(Zombie.animation.IsPlaying("beginToCrawl") == false) {
Zombie.animation.CrossFade("beginToCrawl", 0.1f);
}
}

if(zombieState == 5) {
transform.Translate(0, 0, 1 * Time.deltaTime);
if(Zombie.animation.IsPlaying("crawl") == false) {
Zombie.animation.CrossFade("crawl", 0.1f);
}
}

if(zombieState == 6) {
if(Zombie.animation.IsPlaying("standUp") == false) {
Zombie.animation.CrossFade("standUp", 0.1f);
}
}

if(zombieState == 7) {
if(Zombie.animation.IsPlaying("fallBack") == false) {
Zombie.animation.CrossFade("fallBack", 0.1f);
}
}

if(zombieState == 8) {
if(Zombie.animation.IsPlaying("hit1") == false) {
Zombie.animation.CrossFade("hit1", 0.1f);
}
}

if(zombieState == 9) {
if(Zombie.animation.IsPlaying("hit2") == false) {
Zombie.animation.CrossFade("hit2", 0.1f);
}
}

if(zombieState == 10) {
if(Zombie.animation.IsPlaying("attack1") == false) {
Zombie.animation.CrossFade("attack1", 0.1f);
}
}

if(zombieState == 11) {
if(Zombie.animation.IsPlaying("attack2") == false) {
Zombie.animation.CrossFade("attack2", 0.1f);
}
}

if(zombieState == 12) {
transform.Translate(0, 0, 3 * Time.deltaTime);
if(Zombie.animation.IsPlaying("run") == false) {
Zombie.animation.CrossFade("run", 0.3f);
}
}
}

public virtual void OnTriggerEnter(Collider other) {
var HPD = 0.7f;
// The tiny timer makes the next Update re-roll straight into attack 10 or 11.
if(other.tag == "barrier" && zombieState != 10) {
Debug.Log("Barrier found");
zombieState = 10;
stateChangerCD = 0.01f;
}
if(other.tag == "explo") {
Instantiate(blood, transform.position, transform.rotation);
// At 1 HP any explo kills at once, regardless of HPCD.
if(HP == 1) {
zombieState = 7;
stateChangerCD = 0.01f;
}

// 7 + Ceil(value*2) gives hit 8 or 9, and 0.7 s later Update returns it to idle. With HP 3, two
// hits spaced by HPCD leave HP 1, and the third kills.
if(HP > 1 && HPCD <= 0) {
stateChangerCD = 0.7f;
zombieState = (int)(7 + Mathf.Ceil(Random.value * 2));
HPCD = HPD;
HP--;
}
}
}
}
