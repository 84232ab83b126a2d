/*
 * Spawns a single batch of six identical animals around this spawner when the player comes near.
 * Start builds missionsAnimals from the prefabs whose AnimalController.Type is a key in
 * GM.animalsDict. Update checks every tenth frame while GM's live animal counter is under 20.
 * itsDone limits each spawner to one batch, and isRight sets which way the batch turns.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimalsSpawner : MonoBehaviour
{

    public bool isRight;
    public bool itsDone;
    public GameObject[] animals;
    public GameObject[] missionsAnimals;
    private Transform player;
    private GM gm;
    public string[] _names;


    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player").transform;
        gm = FindObjectOfType<GM>();
        GetMissionAnimals();
    }

    void GetMissionAnimals()
    {
        // Slots are filled in the dictionary's key order, one for each matching prefab.
        missionsAnimals = new GameObject[gm.animalsDict.Keys.Count];
        int slot = 0;
        foreach (string key in gm.animalsDict.Keys)
        {
            for (int i = 0; i < animals.Length; i++)
            {
                if (key == animals[i].GetComponent<AnimalController>().Type)
                {
                    missionsAnimals[slot] = animals[i];
                    slot++;
                }
            }
        }
    }

    void Update()
    {
        // The cap is checked only before a batch, so a counter at 19 can reach 25.
        if(Time.frameCount % 10 == 0 && GM.Instance.animalCounter < 20)
        {
            if (GM.sqrDist(transform.position, player.position) < 10000 && !itsDone)
            {
                int spawned = 0;
                // One prefab is picked per batch, so all six animals are the same species.
                GameObject go = missionsAnimals[Random.Range(0, missionsAnimals.Length)];
                while (spawned < 6)
                {
                    // Each animal lands within 15 units along x and 5 along z, facing 90 degrees
                    // plus a random turn whose direction depends on isRight.
                    if (isRight)
                        Instantiate(go,
                                     transform.position + new Vector3(Random.Range(-15f, 15f), 0, Random.Range(-5f, 5f)),
                        Quaternion.Euler(new Vector3(0, 90, 0) + new Vector3(0, Random.Range(0, 20), 0)));
                    else
                        Instantiate(go, transform.position + new Vector3(Random.Range(-15f, 15f), 0, Random.Range(-5f, 5f)),
                        Quaternion.Euler(new Vector3(0, 90, 0) + new Vector3(0, Random.Range(0, -20), 0)));
                    GM.Instance.animalCounter++;
                    spawned++;
                }
                itsDone =  true;
            }
        }
    }
}
