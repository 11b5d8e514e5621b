/*
 * Spawns an AI car at the checkpoint when spawnCar is set. currentWait is a static delay shared by
 * all spawners and by CheckPoint. Update counts it down, and each spawn waits until it reaches
 * zero, then adds a second for the next one.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

    public GameObject carToSpawn;
    public CheckPoint checkpoint;
    public bool spawnCar = false;
    public static float currentWait = 0;
    public GameObject player;
    private float distance;
    public Transform[] spawns;
    void Start()
    {
 
    }
	
	// Update is called once per frame
	void Update () 
    {
        if(spawnCar == true)
        {
            StartCoroutine(spawnCarAfterDelay());
            spawnCar = false;
        }
        if(currentWait > 0)
        {
            currentWait -= Time.deltaTime;
        }
	}


	IEnumerator spawnCarAfterDelay()
	{

        while (currentWait > 0)
        {
            yield return new WaitForSeconds(0.5f);
        }
        // Spaces out spawns: the next one waits at least one more second.
        currentWait ++;
		GameObject newCar = (GameObject) Instantiate(carToSpawn,checkpoint.checkPoint.transform.position, player.transform.rotation);

		newCar.GetComponent<CarAI>().hasSpawned = true;
		newCar.GetComponent<CarControl>().enabled = true;
		newCar.GetComponent<CarVisuals>().enabled = true;
		newCar.GetComponent<CarSettings>().enabled = true;
        newCar.GetComponent<CarAI>().origCar = true;
        // Launches the new car forward at 30 units per second.
        newCar.GetComponent<Rigidbody>().velocity = newCar.transform.forward * 30;





	}
}
