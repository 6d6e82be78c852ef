using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//Магазин был темной магией
//Всякие триггерные вещи
//Сейчас отвечают за отображение меню магазинаи сообщения игроку
public class TriggerCanvas : MonoBehaviour
{
    public GameObject ShopUI;
    public GameObject text_message;
    private Text text_message_text;
    private Coroutine textRoutine;
    void Start()
    {
        ShopUI.SetActive(false);
        text_message_text = text_message.GetComponent<Text>();
    }
    /// <summary>
    /// Returns the new visible state so callers can use it directly as a block flag.
    /// </summary>
    public bool shopUi(bool parametr)
    {
        ShopUI.SetActive(parametr);
        if (parametr == true)
        {
            return true;
        }
        return false;
    }

    public void someMessage(string message)
    {
        text_message_text.text = message;
        text_message_text.gameObject.SetActive(true);
        // Each message hides 3 s after its own start; a newer message stops the older timer.
        if (textRoutine != null)
            StopCoroutine(textRoutine);
        textRoutine = StartCoroutine(TextCoroutine(text_message_text));
    }
    IEnumerator TextCoroutine(Text message)
    {
        yield return new WaitForSeconds(3);
        message.gameObject.SetActive(false);
    }

    public bool ActivateInterface()
    {
        if (!ShopUI.activeSelf)
        {
            return shopUi(true);
        }

        return shopUi(false);
    }

    public bool ActivateInterface(bool parametr)
    {
        return shopUi(parametr);
    }
}
