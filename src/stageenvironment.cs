using UnityEngine;

[System.Serializable]
public class stageenvironment : MonoBehaviour
{
    /// <summary>
    /// Exposed for the inspector; this class has no logic of its own.
    /// </summary>
    public Material skybox;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
