using UnityEngine;
/// <summary>
/// Auto turn off a pooled object using particle. The particle should not have the "auto destroy" option.
/// </summary>
public class AutoDisable : MonoBehaviour {

    private ParticleSystem mParticleSystem;
    public float MaxLifeInSecond = 1f;

    void Awake()
    {
        gameObject.SetActive (false);
        mParticleSystem = gameObject.GetComponent<ParticleSystem> ();
    }

    void OnEnable()
    {
        mParticleSystem.Play ();
        // The string must match the method name. After MaxLifeInSecond seconds, the object hides
        // itself for reuse.
        Invoke ("DisableGameObject", MaxLifeInSecond);
    }
        

    void DisableGameObject()
    {
        gameObject.SetActive (false);
    }
}
