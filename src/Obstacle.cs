/*
 * Reacts to a slash: it registers the hit, spawns a particle effect at x - 1 and z - 2 that lives
 * 0.5 s, then destroys the obstacle.
 */
using UnityEngine;


public class Obstacle : MonoBehaviour
{
    public GameObject particle;


    // This is called by the ninja's raycast
    public void OnHit()
    {
        SongPlayer.i.OnHit();
        GameObject p = Instantiate(particle, this.transform.position, this.transform.rotation);
        p.GetComponentInParent<Transform>().position = new Vector3(this.transform.position.x - 1, this.transform.position.y, this.transform.position.z - 2);
        Destroy(p,0.5f);
        Destroy(this.gameObject);

    }
}
