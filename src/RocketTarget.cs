/*
 * Shows a rocket crosshair over the target given to SetTarget. The fire button is shown only while
 * the stored distance is under 150 and the player has rockets. Shoot spawns a rocket aimed at that
 * target, spends one rocket and starts a 0.1 second reload. The crosshair and button stay hidden
 * while the reload runs or no target is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class RocketTarget : MonoBehaviour
{
    const float MAX_DISTANCE = 150f;
    const float ROCKET_RELOAD = 0.1f;
    [Header("References/prefabs")]
    public Object rocketPrefab;
    [Header("References")]
    public Transform crosshair;
    public Transform player;
    public GameObject rocketButton;
    [Header("byScripts")]
    public Transform target;
    public float distance;
    public float shootTimer = -1;

    /// <summary>
    /// The distance is taken as given and never recomputed here, so it stays at the last value
    /// passed in.
    /// </summary>
    public void SetTarget(Transform _target, float _distance)
    {
        target = _target;
        this.distance = _distance;
    }

    public void Shoot()
    {

        GameObject r = Instantiate(rocketPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        r.GetComponent<Rocket>().target = target;
        r.transform.position = GameController.Instance.playerController.hover.rocketStartPosition.position;
        r.transform.localRotation = Quaternion.Euler(270, 0, 0);
        GameController.Instance.playerData.GetOneRocket();
        SoundManager.Instance.PlaySound("rocketStart", true);
        LANRIDORFlurry.Instance.pSetEventKeyVal("Use Item", "Rocket");

        // Update counts shootTimer down only in its hidden branch, so the crosshair returns once
        // the timer drops below zero.
        shootTimer = ROCKET_RELOAD;
    }




    void Update()
    {
        if (target != null && shootTimer < 0)
        {

            Vector3 gamePosition = Camera.main.WorldToScreenPoint(target.position);

            bool dist = distance < MAX_DISTANCE;
            bool rockets = GameController.Instance.playerData.rockets > 0;
            crosshair.gameObject.SetActive(dist && rockets);
            crosshair.transform.position = gamePosition;
            rocketButton.SetActive(crosshair.gameObject.activeInHierarchy);
        }
        else
        {
            crosshair.gameObject.SetActive(false);
            rocketButton.SetActive(false);
            shootTimer -= Time.deltaTime;

        }



    }
}
