/*
 * Draws a minimap: each RadarObject in the scene gets a UI icon under radarContainer, matched by
 * array index. Each frame the icon is placed at the object's X/Z offset from the player times
 * scaleFactor, or hidden beyond maxDist. UpdateRadarObjects must run again when RadarObjects are
 * added so the icon list keeps up; destroyed objects just hide their icon.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.Assertions;
public class Radar : MonoBehaviour {
    public enum RadarType
    {
        Player, Enemy, MissionTarget
    };
    [Header("References")]
    public Transform radarContainer;

    [Header("References/Prefab")]
    public Object radarIcon;
    public Sprite[] radarTypeSprites;

    [Header("Stats")]
    public float scaleFactor = 0.5f;
    public float maxDist = 50f;

    //byScripts
    public List<Transform> icons = new List<Transform>();
    Transform player;
    public RadarObject[] objects;


    public void Start()
    {
        UpdateRadarObjects();
    }
    public void UpdateRadarObjects()
    {
        // find all objects 
        objects = FindObjectsOfType<RadarObject>();
        player = GameController.Instance.playerController.player.transform;

        //сравниваем с текущим кол-вом иконок. 
        int currentIconsCount = icons.Count;
        // The icon pool is resized to the object count: missing icons are created and surplus ones
        // destroyed from the front. Then each icon's sprite is set from its object's RadarType
        // index.
        if (objects != null && objects.Length > currentIconsCount)
        {
            for (int i = 0; i < objects.Length - currentIconsCount; i++)
            {
                GameObject t = Instantiate(radarIcon, Vector3.zero, Quaternion.identity) as GameObject;
                t.transform.SetParent(radarContainer.transform);
                icons.Add(t.transform);
            }
        }
        else
        {

            for (int i = 0; i < currentIconsCount - objects.Length; i++)
            {
                GameObject t = icons[0].gameObject;
                icons.RemoveAt(0);
                Destroy(t);
            }

        }

        for (int i = 0; i < icons.Count; i++)
        {
            icons[i].GetComponent<UnityEngine.UI.Image>().sprite = radarTypeSprites[((int)objects[i].type)];
        }

    }

    void Update()
    {

        for (int i = 0; i < objects.Length; i++)
        {
            if (objects[i] == null) // уничтоженые объекты
            {
                icons[i].gameObject.SetActive(false);
                continue;
            }

            // dif points from object to player, which mirrors the positions; the container's extra
            // 180-degree turn below flips them back.
            Vector3 dif = player.position - objects[i].transform.position;
            float distance = (player.position - objects[i].transform.position).magnitude;

            if (distance > maxDist)
            {
                icons[i].gameObject.SetActive(false);
            }
            else
            {
                icons[i].gameObject.SetActive(true);
                icons[i].localPosition = new Vector3(dif.x, dif.z, 0) * scaleFactor;
            }


        }
        // Turns the whole map with the player's yaw plus 180 degrees, so the view rotates with the
        // player.
        radarContainer.rotation = Quaternion.Euler(0, 0, player.rotation.eulerAngles.y + 180);
        // The last icon keeps a fixed world rotation, cancelling the container's turn.
        icons[icons.Count - 1].transform.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
    }
}
