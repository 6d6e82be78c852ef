/*
 * A shop: Action toggles the shop UI and returns whether the UI is now open, and the last child
 * stays shown while a "Player"-tagged collider is inside the trigger.
 */
using UnityEngine;

//Класс магазина, от класса Interactive-взаимодействие
public class Shop: Interactive
{
    public override bool Action(TriggerCanvas triggerCanvas)           //Есть триггер канвас
    {
  
        return triggerCanvas.ActivateInterface();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // The prompt must be the last child, and with no children GetChild throws.
            this.transform.GetChild(this.transform.childCount - 1).gameObject.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            this.transform.GetChild(this.transform.childCount - 1).gameObject.SetActive(false);
        }
    }
}
