using UnityEngine;

/// <summary>
/// Scales plume particle lifetime by throttle. For example, 0.5 gives 4 * 0.5 = 2 seconds.
/// </summary>
public class ThrusterScript : MonoBehaviour {

    public bool afterburning;
    public float thurst_percentage;

    const float default_thruster_size = 1.4f;
    const float default_thruster_lifetime = 4f;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        ParticleSystem p = GetComponent<ParticleSystem>();
        var particlemain = p.main;
        particlemain.startLifetime = new ParticleSystem.MinMaxCurve((default_thruster_lifetime * thurst_percentage));
    }
}
