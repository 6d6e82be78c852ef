using UnityEngine;

public class RayZoneProperties : MonoBehaviour
{ 
    public float smoothing = 100f;
    private GameObject plane;
    void Start()
    {
        plane = GameObject.Find("RayZone");

    }

    public void RayZonePosAndRot(Vector3 player)
    {

        // Translate moves relative to the current position, so the plane's own Y height is added
        // on each call.
        plane.transform.Translate(new Vector3(player.x, plane.transform.position.y, player.z));
        
    }

}
