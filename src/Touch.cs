/*
 * Logs the name of whatever a left-click release ray hits within 100 units, only when it matches
 * the assigned object's name.
 */
using System;
using UnityEngine;

[Serializable]
public class touch : MonoBehaviour
{
    public RaycastHit hit;
    public GameObject @object;
    public virtual void Start()
    {
    }
    public virtual void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Input.GetMouseButtonUp(0) && Physics.Raycast(ray,out hit,100) && (hit.transform.name == @object.name)) Debug.Log(hit.transform.name);
    }
}
