/*
 * Spawns random prefabs from createThis near this object while the Player-tagged object is within
 * 20 units. Awake caches the player. Update counts CD down only inside that range, and on expiry
 * it instantiates one prefab at an x offset of -5 to +5 and resets CD to 4.2 s. Pressing space
 * spawns nine copies of one randomly chosen prefab spread over x ±5 and z 0 to 13.
 */
using System;
using UnityEngine;

[Serializable]
public class ZombieCreator : MonoBehaviour
{
    public float CD = 4;
    public GameObject[] createThis;
    public float rndNr = 0;
    public GameObject gos;
    /// <summary>
    /// The lookup happens in Awake so gos is set before the first Update, which requires a
    /// Player-tagged object.
    /// </summary>
    public virtual void Awake() => gos = GameObject.FindGameObjectWithTag("Player");
    public virtual void Update()
    {
        // Out of range, the timer pauses instead of resetting. The first spawn comes after 4 s
        // spent in range and later ones every 4.2 s.
        if (Vector3.Distance(transform.position, gos.transform.position) < 20.0f) CD -= Time.deltaTime;
        if (CD < 0)
        {
            // Ceil(value * Length) - 1 picks an index. For example, with Length 4 and value 0.3,
            // ceil(1.2) = 2, giving index 1.
            rndNr = Mathf.Ceil(UnityEngine.Random.value * createThis.Length);
            rndNr = rndNr - 1;
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z),transform.rotation);
            CD = 4.2f;
        }
        if (Input.GetKeyDown("space"))
        {
            // The index is rolled once and reused, so all nine spawns share one prefab while each
            // gets its own random x and z.
            rndNr = Mathf.Ceil(UnityEngine.Random.value * createThis.Length);
            rndNr = rndNr - 1;
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
            UnityEngine.Object.Instantiate(createThis[(int) rndNr],new Vector3(((transform.position.x - 5) + (UnityEngine.Random.value * 10)),transform.position.y,transform.position.z + (UnityEngine.Random.value * 13)),transform.rotation);
        }
    }
}
