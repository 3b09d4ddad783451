using UnityEngine;

public class mapeffect : MonoBehaviour
{
    ParticleSystem _particle;

    void Start()
    {
        _particle = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Nothing here calls this. It is private and reached only by message, for example
    /// SendMessage("play").
    /// </summary>
    private void play()
    {
        _particle.Play();
    }

}
