using UnityEngine;

/// <summary>
/// Zone state: open or closed, lights and dark flag, registered with GameLogic on request.
/// </summary>
public class Zone : MonoBehaviour
{
    [SerializeField]
    private GameLogic gameLogic;
    [SerializeField]
    //состояние зоны, открытая/закрытая
    private bool Opened;
    [SerializeField]
    //центр зоны
    private Vector3 center;
    [SerializeField]                             // maybe empty
    //рычаг для открытия ворот
    private GameObject lever;

    [SerializeField]                            // maybe empty
    //источники света для зоны
    //если  ни одного не работает, зона в "темном" состоянии
    private GameObject[] pointLights;
    [SerializeField]                            // maybe empty
    //ворота
    //будут приподниматься и опускатся в зависимости от состояния зоны
    private GameObject[] gates;
    [SerializeField]
    private bool darkStatus;

    // Start is called before the first frame update
    void Start()
    {
        // Lights start off, so every zone begins unlit until opened or undarkened.
        foreach (GameObject x in pointLights)
        {
            x.SetActive(false);
        }

    }

    public void OpenZone()
    {
        // Opening lights every light; the serialized arrays must not be null even when empty, or
        // foreach throws.
        foreach (GameObject x in pointLights)
        {
            x.SetActive(true);
        }
        // OpenGates hides the gates.
        OpenGates();
        Opened = true;
    }

    public void CloseGates()
    {
        foreach (GameObject x in gates)
        {
            x.SetActive(true);
        }
    }

    public void OpenGates()
    {
        foreach (GameObject x in gates)
        {
            x.SetActive(false);
        }
    }

    public void SetDark()
    {
        foreach (GameObject x in pointLights)
        {
            x.SetActive(false);
        }
        // darkStatus is set only here and in UnsetDark; lights toggled elsewhere do not update it.
        darkStatus = true;
    }    
    public void UnsetDark()
    {
        foreach (GameObject x in pointLights)
        {
            x.SetActive(true);
        }
        darkStatus = false;
    }

    public void AddZoneToLogic()
    {
        gameLogic.AddZone(this);
    }
}
