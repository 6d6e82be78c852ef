/*
 * Physics movement, aiming and camera follow for the player. PlayerController calls Movement,
 * PlayerRotate and CamPosAndRot each fixed step in that order, so the camera uses the hit point
 * that PlayerRotate has just found. Movement pushes the rigidbody with impulses from raw input,
 * caps speed at inst_speed, and cancels horizontal drift when there is no input and the capsule
 * touches GroundLayer.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class PlayerMotor : MonoBehaviour
{
    private Rigidbody rb;
    private float speed;
    [SerializeField]
    private float inst_speed = 10f;

    public LayerMask GroundLayer;

    public float smoothing = 100f;
    public Camera cam;
    private Vector3 offset;

    //переменные для рейпластера
    private Ray mouseRay;
    public RaycastHit hitInfoPlane;
    private LayerMask mask;

    //Хитбокс 
    private CapsuleCollider collider;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        collider = GetComponent<CapsuleCollider>();
        rb.constraints = RigidbodyConstraints.FreezeRotation;

        mask = LayerMask.GetMask("RayZone");                             //магия

        cam = Camera.main;
        // The camera keeps its starting height and sits 5 units behind the player on Z.
        offset = new Vector3(0, cam.transform.position.y, -5);
        speed = inst_speed;
    }


    void FixedUpdate()
    {
    }

    public void Movement()
    {
        speed = rb.velocity.magnitude;

        float hor = Input.GetAxisRaw("Horizontal");
        float ver = Input.GetAxisRaw("Vertical");

        Vector3 dir = new Vector3(hor, 0, ver);
        // Below the cap an impulse is added, e.g. right plus up adds (10, 0, 10) with the default
        // 10. Above the cap, velocity is rescaled to exactly inst_speed.
        if (speed <= inst_speed)
        {
            rb.AddForce(dir * inst_speed, ForceMode.Impulse);
        }
        else
        {
            if (speed > inst_speed)
            {
                rb.velocity = rb.velocity.normalized * inst_speed;
            }
        }
        if (((Input.GetAxisRaw("Horizontal")) == 0) && ((Input.GetAxisRaw("Vertical")) == 0) && IsGrounded)
        {
            // Vertical velocity is kept so falling still works, while horizontal sliding stops.
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
        }
        speed = rb.velocity.magnitude;
    }

    public void PlayerRotate()
    {
        mouseRay = cam.ScreenPointToRay(Input.mousePosition);
        // The ray only hits the RayZone layer within 50 units, trigger colliders included. On a
        // miss, hitInfoPlane keeps its last point.
        if (Physics.Raycast(mouseRay, out hitInfoPlane, 50f, mask, QueryTriggerInteraction.Collide))
        {
            // The target uses the player's own height, so the player turns only around the
            // vertical axis.
            transform.LookAt(new Vector3(hitInfoPlane.point.x, transform.position.y, hitInfoPlane.point.z));
            Debug.DrawLine(mouseRay.origin, hitInfoPlane.point, Color.yellow);
        }
    }

    public void CamPosAndRot()
    {
        // The camera leans toward the aim point by a quarter of the X gap and a sixth of the Z
        // gap. E.g. with the player at the origin and the aim at (8, 0, 12), target X is 2 and
        // target Z is -5 + 2 = -3.
        Vector3 targetPos = new Vector3((transform.position.x + offset.x) + (hitInfoPlane.point.x - transform.position.x) / 4, transform.position.y + offset.y, (transform.position.z + offset.z) + (hitInfoPlane.point.z - transform.position.z) / 6);
        // With smoothing 100 and a 0.02 s step, the Lerp factor is 2, which is clamped to 1, so
        // the camera snaps to the target.
        cam.transform.position = Vector3.Lerp(cam.transform.position, targetPos, Time.deltaTime * smoothing);
    }
    private bool IsGrounded
    {
        get
        {
            Vector3 groundCapsulePoint = new Vector3(collider.bounds.center.x, collider.bounds.min.y, collider.bounds.center.z);
            // The capsule runs from the collider's centre down to its bottom with 90% of its
            // radius, and the check is true when anything on GroundLayer overlaps it.
            return Physics.CheckCapsule(collider.bounds.center, groundCapsulePoint, (collider.bounds.size.x / 2) * 0.9f, GroundLayer);
        }
    }
    public void StopPlayer()
    {
        rb.velocity = Vector3.zero;
        speed = 0;
    }
}
