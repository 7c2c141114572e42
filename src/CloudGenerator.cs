/*
 * Drops a randomly chosen cloud prefab at this object's position, again and again at random
 * intervals: each coroutine run waits, spawns one cloud under the main camera with a random yaw,
 * then starts a fresh run with a new delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloudGenerator : MonoBehaviour {

    public Vector2 minMaxBetweenClouds = new Vector2(0.5f, 1.25f);
    public List<GameObject> clouds = new List<GameObject>();

    void Start() {
        float time = Random.Range(minMaxBetweenClouds.x, minMaxBetweenClouds.y);
        StartCoroutine(CloudRoutine(time));
    }

    IEnumerator CloudRoutine(float time) {
        yield return new WaitForSeconds(time);

        // Integer Random.Range excludes its upper bound, so the index lies between 0 and Count
        // minus 1.
        int random = (int)Mathf.Floor(Random.Range(0, clouds.Count));

        GameObject g = Instantiate(clouds[random], transform.position, Quaternion.identity);
        g.transform.parent = Camera.main.transform;
        g.transform.eulerAngles = new Vector3(g.transform.eulerAngles.x, Random.Range(0, 360), g.transform.eulerAngles.z);

        float newTime = Random.Range(minMaxBetweenClouds.x, minMaxBetweenClouds.y);
        StartCoroutine(CloudRoutine(newTime));
    }
}
