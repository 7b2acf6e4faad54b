using UnityEngine;

public class FliesGenerator : MonoBehaviour {

    public GameObject fly;

	// Use this for initialization
	void Start () {
        // Spawns 20 flies with integer x from -100 to 89 and z from -10 down to -29 at height 2.
        for (int i = 0; i < 20; i++)
        {
            Instantiate(fly, new Vector3(Random.Range(-100, 90),2,Random.Range(-10,-30)), Quaternion.identity);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
