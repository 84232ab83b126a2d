/*
 * Drives one spawned animal. It idles until any weapon shot fires while GM.sqrDist to the player
 * is below 2500, and then it runs forward every physics step. Every tenth physics step it destroys
 * itself once that distance passes 22500. Start subscribes to the static shoot event and OnDestroy
 * unsubscribes, so destroyed animals stop receiving shots.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalController : MonoBehaviour
{

    public string Type;
    private Animation anim;
    private Transform player;
    private bool isPanic, isDeath;
    private float additionalSpeed;

    // Use this for initialization
    void Start()
    {
        anim = gameObject.GetComponent<Animation>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        anim.Play("idle");
        Weapon.OnShoot += ShootingRun;
        // The integer overload excludes the maximum, so the speed offset is one of -3 to 2.
        additionalSpeed = Random.Range(-3, 3);
    }

    void FixedUpdate()
    {
        if (isPanic)
            Mover();
        if (Time.frameCount % 10 == 0 && GM.sqrDist(transform.position, player.position) > 22500)
        {
            Destroy(gameObject);
            // A dead animal was already taken off the counter by Death.
            if (!isDeath)
                GM.Instance.animalCounter--;
        }
    }

    void ShootingRun()
    {
        // isDeath keeps a killed animal from being set running again by later shots.
        if (GM.sqrDist(transform.position, player.position) < 2500 && !isDeath)
        {
            isPanic = true;
            anim.Play("run");
        }
    }

    void Mover()
    {
        transform.position += transform.forward * Time.deltaTime * (GM.CommonSpeed + additionalSpeed);
    }

    void OnDestroy()
    {
        Weapon.OnShoot -= ShootingRun;
    }

    public void Death()
    {
        // The animal is counted dead here, and FixedUpdate's isDeath check stops it being
        // subtracted twice.
        anim.Play("death");
        isPanic = false;
        isDeath = true;
        GM.Instance.animalCounter--;
        GM.Instance.AnimalCounter(Type);
        GM.Instance.tempMoney += 30;
    }
}
