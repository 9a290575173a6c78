using UnityEngine;

public class ParticleDestroy : MonoBehaviour
{
    public ParticleSystem _myPS;

    // Use this for initialization
    void Start()
    {
        if (_myPS == null)
        {
            _myPS = GetComponent<ParticleSystem>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys the object once every particle has finished. Start falls back to this object's
        // own ParticleSystem when none is assigned.
        if (!_myPS.IsAlive())
            Destroy(gameObject);
    }
}
