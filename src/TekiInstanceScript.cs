/*
 * Spawns one enemyObject at this object's x, y position, unrotated, during Awake.
 */
using UnityEngine;

public class TekiInstanceScript : MonoBehaviour {
    public GameObject enemyObject;
    // Use this for initialization
    void Awake()
    {
        Instantiate(enemyObject, new Vector2(transform.position.x,transform.position.y), Quaternion.identity);
    }
}
