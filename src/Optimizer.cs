/*
 * Turns a set of objects on or off by their horizontal distance from a reference point. It checks
 * a fixed number of them each frame in rotating order, so the work per frame stays bounded.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {
	
	public string tagOfObjects = "tree";
	private GameObject[] gos;

	public bool isGetChilds;

	Transform player;
	public float dist = 100f;
	public int steps = 50;
	int cursor;
	float d, dx, dz;


	void Start(){
		// Squared once here so Update can compare squared distances without a square root; dist
		// 100 becomes 10000.
		dist *= dist;

		if(isGetChilds){
			gos = new GameObject[transform.childCount];
			player = GameObject.FindGameObjectWithTag("Player").transform;
			
			for(int i = 0; i < transform.childCount; i++){
				gos[i] = transform.GetChild(i).gameObject;
			}
		}else
			gos = GameObject.FindGameObjectsWithTag(tagOfObjects);
	}

	void Update(){
		for(int i = 0; i < steps; i++){

			cursor ++;
			if(cursor >= gos.Length){
				cursor = 0;
			}
			// Child mode measures from the object tagged Player, tag mode from this object's own
			// position; only x and z count.
			if(isGetChilds){
				dx = player.position.x - gos[cursor].transform.position.x;
				dz = player.position.z - gos[cursor].transform.position.z;
			}else{
				dx = transform.position.x - gos[cursor].transform.position.x;
				dz = transform.position.z - gos[cursor].transform.position.z;
			}
			
			d = dx * dx + dz * dz;
			if(d < dist){
				if(!gos[cursor].activeSelf){
					gos[cursor].SetActive(true);
				}
			}else{
				if(gos[cursor].activeSelf){
					gos[cursor].SetActive(false);
				}
			}
		}
	}
}
