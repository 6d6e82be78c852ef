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

        // The plane follows the player on X and Z and keeps its own height.
        plane.transform.position = new Vector3(player.x, plane.transform.position.y, player.z);
        
    }

}
