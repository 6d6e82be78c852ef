/*
 * Pools plain GameObjects in five lists held by the array mas, where StartPoint picks the list.
 * Initialize builds the pools only when a container is assigned. It wires the four projectile
 * lists and masOfZombie into mas, copies the container and fills lists 0 to 3 with SizeOfMas1 to
 * SizeOfMas4 inactive clones of their templates. masOfZombie gets no clones here. GetObject
 * returns the first inactive member of the chosen list at the given pose, or it clones that list's
 * first member when none is free.
 */
using System.Collections.Generic;
using UnityEngine;
    public class ObjectsPool_AlternativeVersion : MonoBehaviour
{
    [SerializeField]
    private GameObject MyObject;
    [SerializeField]
    private int SizeOfMas1; 
    [SerializeField]
    private GameObject MyObject2;
    [SerializeField]
    private int SizeOfMas2;
    [SerializeField]
    private GameObject MyObject3;
    [SerializeField]
    private int SizeOfMas3;
    [SerializeField]
    private GameObject MyObject4;
    [SerializeField]
    private int SizeOfMas4;
    [SerializeField]
    private GameObject parentObj;

    public List<GameObject> masOfProjectails1;
    public List<GameObject> masOfProjectails2;
    public List<GameObject> masOfProjectails3;
    public List<GameObject> masOfProjectails4;
    public List<GameObject> masOfZombie;
    public List<GameObject>[] mas;
    public int SizeOfMas;
    public void Initialize()
    {

        // All set-up needs a container to copy; with none assigned nothing is built.
        if (parentObj != null)
        {
            // SizeOfMas must be at least 5 because indices 0 to 4 are assigned below, and a
            // smaller value throws.
            mas = new List<GameObject>[SizeOfMas];
            // Capacity only reserves room, so the lists stay empty until addObject fills them.
            masOfProjectails1.Capacity = SizeOfMas1;
            masOfProjectails2.Capacity = SizeOfMas2;
            masOfProjectails3.Capacity = SizeOfMas3;
            masOfProjectails4.Capacity = SizeOfMas4;

            mas[0] = masOfProjectails1;
            mas[1] = masOfProjectails2;
            mas[2] = masOfProjectails3;
            mas[3] = masOfProjectails4;
            mas[4] = masOfZombie;

            // Replaces the container with a fresh copy, as ObjectsPool does.
            parentObj = Instantiate(parentObj);

            // Only the first template's Animator is started.
            if (MyObject.GetComponent<Animator>())
            {
                MyObject.GetComponent<Animator>().StartPlayback();
            }

            for (int i = 0; i < SizeOfMas1; i++)
            {
                addObject(MyObject, 0);
            }
            for (int i = 0; i < SizeOfMas2; i++)
            {
                addObject(MyObject2, 1);
            }
            for (int i = 0; i < SizeOfMas3; i++)
            {
                addObject(MyObject3, 2);
            }
            for (int i = 0; i < SizeOfMas4; i++)
            {
                addObject(MyObject4, 3);
            }
        }

    }

    public GameObject GetObject(Vector3 pos, Quaternion rot, int StartPoint)
    {

        for (int i = 0; i < mas[StartPoint].Count; i++)
        {
            if (!mas[StartPoint][i].gameObject.activeInHierarchy)
            {
                mas[StartPoint][i].transform.position = pos;
                mas[StartPoint][i].transform.rotation = rot;

                mas[StartPoint][i].SetActive(true);

                return mas[StartPoint][i];
            }
        }

        // For masOfZombie (index 4), which Initialize leaves empty, cloning element 0 throws
        // unless the list was filled beforehand.
        addObject(mas[StartPoint][0], StartPoint);
        print("Пул не имел свободных элементов, пришлось создать новый");

        mas[StartPoint][mas[StartPoint].Count - 1].transform.position = pos;
        mas[StartPoint][mas[StartPoint].Count - 1].transform.rotation = rot;

        mas[StartPoint][mas[StartPoint].Count - 1].SetActive(true);

        return mas[StartPoint][mas[StartPoint].Count - 1];
    }

    private void addObject(GameObject SomeObject, int StartPoint)
    {
        GameObject x = GameObject.Instantiate(SomeObject, parentObj.transform, true);
        // Clones start inactive, so the activeInHierarchy check in GetObject treats them as free.
        x.SetActive(false);
        mas[StartPoint].Add(x);
    }
}
