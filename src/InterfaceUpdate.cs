/*
 * Writes ammunition, reload time, score and health to four UI Text objects. Start caches their
 * Text components, so every update method relies on Start having run first.
 */
using UnityEngine;
using UnityEngine.UI;


public class InterfaceUpdate : Graphic
{
    public GameObject text_ammo;
    Text text_ammo_text;
    public GameObject text_reload;
    Text text_reload_text;
    public GameObject text_score;
    Text text_score_text;
    public GameObject text_hp;
    Text text_hp_text;


    private void Start()
    {

        text_ammo_text = text_ammo.GetComponent<Text>();
        text_reload_text = text_reload.GetComponent<Text>();
        text_score_text = text_score.GetComponent<Text>();
        text_hp_text = text_hp.GetComponent<Text>();
        
    }

    public void AllFunctionsAtWork(int ammoInMagNow, int ammoInMag, int allAmmo, float reloadTime, int Hp)
    {
        // Refreshes ammunition, reload time and health together; score is updated separately
        // through ScoreUpdate.
        ammoCondition(ammoInMagNow, ammoInMag, allAmmo);
        reloadTimeCondition(reloadTime);
        HpUpdate(Hp);
        
    }

    public void ammoCondition(float ammoInMagNow, float ammoInMag, int allAmmo)
    {
        // Float parameters keep the ratio from truncating, so 5 of 30 is about 16.7% and turns the
        // text red. It turns black only when the magazine is full, and keeps its previous colour
        // in between.
        if ((ammoInMagNow / ammoInMag) * 100 < 20f)
        {
            
            text_ammo_text.color = Color.red;
        }
        
        if (ammoInMagNow == ammoInMag)
        {
            
            text_ammo_text.color = Color.black;
        }
        text_ammo_text.text = ammoInMagNow.ToString() + "/" + allAmmo.ToString();
    }

    public void reloadTimeCondition(float reloadTime)
    {
        text_reload_text.text = reloadTime.ToString();
    }

    public void ScoreUpdate(int Score)
    {
        text_score_text.text = Score.ToString();
    }

    public void HpUpdate(int Hp)
    {
        text_hp_text.text = "HP = " + Hp;
    }
}
