/*
 * Counts the bulldozer's hits on this object in the static GameManager.level1CacCount. The count
 * is reset when this component starts, and each new collision with a Player-tagged object adds
 * one.
 */
using UnityEngine;

public class Objectcount : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameManager.level1CacCount = 0f;
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Every separate contact counts, so bumping the same object twice adds 2.
            GameManager.level1CacCount += 1f;
        }

    }
}
