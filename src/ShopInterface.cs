/*
 * Shows or hides a shop's prompt, which is its last child, and opens, closes or toggles the shop
 * UI through TriggerCanvas.
 */
using UnityEngine;

//Данный класс вялется вспомогательным, для класса Interactive-взаимодействия
public class ShopInterface : MonoBehaviour
{
    public TriggerCanvas triggerCanvas;
    public Transform Shop;

    public void PrepareForActions(bool parametr)
    {
        // Opening only shows the prompt, while closing also hides the shop UI.
        if (parametr)
        {
            Shop.GetChild(Shop.childCount - 1).gameObject.SetActive(true);                       //Open 
        }
        else
        {
            triggerCanvas.shopUi(parametr);
            Shop.GetChild(Shop.childCount - 1).gameObject.SetActive(false);
        }
    }

    public bool ActivateInterface()
    {
        // Returns true when the hidden UI has just been shown, and false when it has been closed.
        if (!triggerCanvas.ShopUI.activeSelf)
        {
            return triggerCanvas.shopUi(true);
        }

        return triggerCanvas.shopUi(false);
    }

    public bool ActivateInterface(bool parametr)
    {
        return triggerCanvas.shopUi(parametr);
    }
}
