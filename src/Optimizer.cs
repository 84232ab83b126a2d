using UnityEngine;

/// <summary>
/// Enables objects within dist of a reference point on the XZ plane and disables the rest, checking
/// only steps objects per frame.
/// </summary>
public class Optimizer : MonoBehaviour {
	
	public string tagOfObjects = "tree";
	private GameObject[] gos;

	public bool isGetChilds;

	Transform player;
	public float dist = 100f;
	public int steps = 50;
	int x;
	float d, dx, dy;


	void Start(){
		// Squared once so Update can compare squared distances without a square root; e.g. 100
		// becomes 10000.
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

			// Round-robin cursor: with 400 objects and 50 steps, each object is rechecked every 8
			// frames.
			x ++;
			if(x >= gos.Length){
				x = 0;
			}
			if(isGetChilds){
				dx = player.position.x - gos[x].transform.position.x;
				dy = player.position.z - gos[x].transform.position.z;
			}else{
				dx = transform.position.x - gos[x].transform.position.x;
				dy = transform.position.z - gos[x].transform.position.z;
			}
			
			d = dx * dx + dy * dy;
			if(d < dist){
				if(!gos[x].activeSelf){
					gos[x].SetActive(true);
				}
			}else{
				if(gos[x].activeSelf){
					gos[x].SetActive(false);
				}
			}
		}
	}
}
