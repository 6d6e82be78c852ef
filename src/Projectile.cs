/*
 * A pooled bullet. Each physics step it moves forward and eases its scale toward 1 on Z. Once its
 * lifetime setTime passes, it returns itself to its ObjectsPool. SetPool must run before the first
 * FixedUpdate, which ObjectsPool does when it clones the bullet.
 */
using Objects;
using Object = Objects.Object;
using UnityEngine;

//Данный класс пуля, от класса Objects, Object
public class Projectile: Object
{
    public float setTime = 1.5f;
    public float localeScale = 0.2f;

    ObjectsPool myPapaPool;
    private float time = 0;

    public Vector3 Target;
    public Vector3 Enemy;
    public float speed;

    private void FixedUpdate()
    {
        time = time + Time.fixedDeltaTime;
        if (time > setTime)
        {
            // The timer, scale and Target reset for reuse, and every later lifetime is 1 s instead
            // of the initial 1.5 s.
            this.time = 0;
            transform.localScale = new Vector3(1, 1, localeScale);
            Target = Vector3.zero;
            setTime = 1f;
            myPapaPool.returnObject(this);
            
        }//Отвечает за анимацию пули
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1, 1, 1), Time.deltaTime);

        // Moves 80 × speed units per second along its facing.
        transform.Translate(transform.forward * 80 * Time.deltaTime * speed, Space.World);
    }

    //Активирует или деактивирует пулю
    public override void Active(bool parametr)
    {
        this.gameObject.SetActive(parametr);
    }


    //Устанавливает пулю в пул
    public override void SetPool(ObjectsPool Pool)
    {
        myPapaPool = Pool;
    }

    public override void SetSettings(int damage, int hp, float TimeForAttack, float speed, float TimeAfterAttack)
    {

    }
}
