using UnityEngine;

public class GOParticle : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Plays the attached particle system only when one exists.
    /// </summary>
    void Fall()
    {
        if (particleSystem)
        {
            particleSystem.Play();
        }
    }
}
