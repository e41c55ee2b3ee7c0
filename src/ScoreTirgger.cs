/*
 * Watches its trigger for colliders tagged AI; the matching branch is empty.
 */
using UnityEngine;

public class ScoreTirgger : MonoBehaviour {


    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "AI")
        {
        }
    }
}
