/*
 * On start, hands its children to its own parent, or to the scene root when it has none, then
 * destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetachChildrenAndDestroy : MonoBehaviour
{
    void Start()
    {
        if (transform.parent == null)
        {
            transform.DetachChildren();
        }
        else
        {
            // Children are copied first because reparenting inside the foreach would change the
            // child list being enumerated.
            List<Transform> transforms = new List<Transform>();
            foreach (Transform t in transform)
            {
                transforms.Add(t);
            }
            foreach (Transform t in transforms)
            {
                t.parent = transform.parent;
            }
        }
        Destroy(gameObject);
    }
}
