/*
 * Handles player control. On each unpaused frame, a Space press mirrors the character to the other
 * lane, then casts a ray to the right and tells the first Obstacle it touches that it was hit. The
 * four range fields add up to the ray length, and the editor gizmo draws them as consecutive
 * colored segments.
 */
using UnityEngine;

public class Ninja : MonoBehaviour
{

    public GameObject slashGO;
    Animator anim;
    public AudioSource wooshSound;


    // These are the offsets from the center of the Ninja
    public float slashRange = 1f;
    public float closeRange = 0.5f;
    public float tooCloseRange = 0.2f;
    public float farRange = 2f;

    private void Start()
    {
        anim = GetComponentInChildren<Animator>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (SongPlayer.i.paused)
            return;

        bool down = Input.GetKeyDown(KeyCode.DownArrow);
        bool space = Input.GetKeyDown(KeyCode.Space);
        // The down-arrow reading is replaced, so Space alone triggers both actions. The lane
        // change runs first, so the ray starts from the new lane.
        down = space;
        slashGO.SetActive(space);
        if (down) ChangeLane();
        if (space) SlashLane();
    }

    public void animate_slash()
    {
        anim.SetTrigger("Slash");
    }

    public void ChangeLane()
    {
        animate_slash();
        // Negating y and the y scale mirrors the character about y = 0, so repeated calls
        // alternate between two lanes.
        transform.position = new Vector3(transform.position.x, -transform.position.y, transform.position.z);
        transform.localScale = new Vector3(transform.localScale.x, -transform.localScale.y, transform.localScale.z);
    }
    public void SlashLane()
    {
        RaycastHit rh;

        // We calculate the full range taking into account all the offsets
        float totalRange = tooCloseRange + closeRange + slashRange + farRange;

        // With the defaults the ray reaches 0.2 + 0.5 + 1 + 2 = 3.7 units. A first collider
        // without an Obstacle ends the check, and the woosh plays either way.
        if (Physics.Raycast(transform.position, Vector3.right, out rh, totalRange))
        {
            Obstacle ob = rh.collider.GetComponent<Obstacle>();
            if (ob)
            {
                ob.OnHit();
            }
        }
        wooshSound.Play();
    }

    // Debug purposes
    public void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Vector3 p = transform.position;

        Vector3 end = transform.position + Vector3.right * tooCloseRange;
        Gizmos.DrawLine(p, end);
        Gizmos.color = Color.yellow;

        p = end + Vector3.right * closeRange;

        Gizmos.DrawLine(end, p);

        Gizmos.color = Color.green;
        end = p + Vector3.right * slashRange;
        Gizmos.DrawLine(p, end);

        Gizmos.color = Color.blue;
        p = end + Vector3.right * farRange;
        Gizmos.DrawLine(end, p);

    }
}
