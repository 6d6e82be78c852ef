/*
 * Reuses instances cloned from one template, so callers activate hidden copies instead of creating
 * new ones. Initialize must run first: it copies the container, fills the list with Size clones
 * and calls SetPool(this) on each, so each clone can hand itself back through returnObject.
 * GetObject places and activates the first inactive entry. When none is free it clones entry 0 and
 * appends it, so the pool keeps growing. activeMembers counts entries handed out minus entries
 * returned, and gmLogic reports it to gameLogic.
 */
using Object = Objects.Object;
using System.Collections.Generic;
using UnityEngine;
public class ObjectsPool : MonoBehaviour
{
    private Object MyObject;
    [SerializeField]
    private GameLogic gameLogic;
    [SerializeField]
    private GameObject parentObj;
    public List<Object> mas;
    public int Size;
    public int activeMembers = 0;
    public void Initialize(Object obj)
    {

        MyObject = obj;
        // The serialized reference is replaced by its copy, so the clones are parented under the
        // copy.
        parentObj = Instantiate(parentObj);
        mas.Capacity = Size;
        if (MyObject.transform.gameObject.GetComponent<Animator>())
        {
            MyObject.transform.gameObject.GetComponent<Animator>().StartPlayback();
        }
        print("its ok");
        for (int i = 0; i < Size; i++)
        {
            addObject(MyObject);
        }
    }

    public Object GetObject(Vector3 pos, Quaternion rot)
    {

        for (int i = 0; i < mas.Count; i++)
        {
            if (!mas[i].gameObject.activeInHierarchy)
            {
                activeMembers++;
                mas[i].transform.position = pos;
                mas[i].transform.rotation = rot;

                mas[i].Active(true);


                return mas[i];
            }
        }

        // With an empty list mas[0] throws here.
        addObject(mas[0]);
        print("Пул не имел свободных элементов, пришлось создать новый");

        activeMembers++;
        mas[mas.Count - 1].transform.position = pos;
        mas[mas.Count - 1].transform.rotation = rot;

        mas[mas.Count - 1].Active(true);

        return mas[mas.Count - 1];
    }

    private void addObject(Object SomeObject)
    {
        Object x = Instantiate(SomeObject, parentObj.transform, true);
        x.SetPool(this);
        mas.Add(x);
    }


    public void returnObject(Object SomeObject)
    {
        activeMembers--;
        SomeObject.Active(false);
    }

    public void gmLogic()
    {
        gameLogic.UpdateZmInScNow(activeMembers);
    }

    public void SetSettings(int damage, int hp, float TimeForAttack, float TimeAfterAttack, float speed, int numOfMembers)
    {
        for (int i = 0; i < numOfMembers; i++)
        {
            // Only the first numOfMembers entries are updated, and a count above mas.Count throws.
            mas[i].SetSettings(damage, hp, TimeForAttack, speed, TimeAfterAttack);
        }
    }
}
