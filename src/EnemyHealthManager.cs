/*
 * Tracks an enemy vehicle's health on a child UI Slider and wrecks the vehicle when that health
 * reaches zero. Collisions with the Player-tagged object lower the slider only when the player is
 * moving faster than this body, and only while neither game over nor mission complete is set.
 * Destruction turns off the AI, sends the four wheels flying as loose physics bodies, blasts the
 * body and notifies the sound manager, the HUD map and the player by message.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthManager : MonoBehaviour {

    public Transform wheelsTransform;
    /// <summary>
    /// Deactivated once the vehicle is wrecked, so its wheel colliders stop acting on the body.
    /// </summary>
    public GameObject wheelColliderTransform;

    /// <summary>
    /// Set on destruction; it blocks any further damage from later collisions.
    /// </summary>
    public bool DestroyedStatus;

    public float destructionFactor;

    void Start()
    {
        DestroyedStatus = false;
    }

    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player" && !DestroyedStatus && !Constants.isGameOver && !Constants.isMissionComplete)
        {
            // Only the slower party takes damage. With the enemy at 5 and the player at 12 units
            // per second, the enemy loses destructionFactor; if the enemy is faster, the hit does
            // nothing.
            if (GetComponent<Rigidbody>().velocity.magnitude < collision.gameObject.GetComponent<Rigidbody>().velocity.magnitude)
            {
                transform.GetComponentInChildren<Slider>().value -= destructionFactor;
            }

            if (transform.GetComponentInChildren<Slider>().value == 0)
            {
                ActivateDestructionMode();
            }
        }
    }

    void ActivateDestructionMode()
    {
        transform.GetComponent<AIScript>().enabled = false;

        // The first two wheel children are pushed along -x and the last two along +x, so the
        // wheels scatter sideways; wheelsTransform needs at least four children.
        wheelsTransform.GetChild(0).gameObject.AddComponent<Rigidbody>().AddForce(-100, 0, 0);
        wheelsTransform.GetChild(1).gameObject.AddComponent<Rigidbody>().AddForce(-100, 0, 0);
        wheelsTransform.GetChild(2).gameObject.AddComponent<Rigidbody>().AddForce(100, 0, 0);
        wheelsTransform.GetChild(3).gameObject.AddComponent<Rigidbody>().AddForce(100, 0, 0);

        wheelsTransform.GetChild(0).gameObject.AddComponent<BoxCollider>();
        wheelsTransform.GetChild(1).gameObject.AddComponent<BoxCollider>();
        wheelsTransform.GetChild(2).gameObject.AddComponent<BoxCollider>();
        wheelsTransform.GetChild(3).gameObject.AddComponent<BoxCollider>();

        // Bodies and colliders are added before detaching, so each wheel falls as its own object.
        wheelsTransform.DetachChildren();
        gameObject.GetComponent<Rigidbody>().AddExplosionForce(5000, transform.position, 20);
        wheelColliderTransform.gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("SoundManager").SendMessage("PlayHumanHitAudio");
        DestroyedStatus = true;
        transform.GetComponent<EnemyHealthManager>().enabled = false;
        // The map finds this target's pointer from the index written into its name.
        GameObject.FindGameObjectWithTag("HudMenu").gameObject.SendMessage("DeleteMapPointer", transform);
        GameObject.FindGameObjectWithTag("Player").SendMessage("MissionComplete");
    }
}
