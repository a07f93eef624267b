/*
 * Shows a miss message briefly: hidden at start, revealed by ActiveText, which schedules
 * AutoDisable to hide it after 0.8 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissTextScript : MonoBehaviour
{
    public static MissTextScript instance;
    void Awake()
    {
        // Whichever instance wakes last becomes the shared reference.
        instance = this;
    }
    private void Start()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void ActiveText()
    {
        gameObject.SetActive(true);
        Invoke("AutoDisable", 0.8f);
    }
    void AutoDisable()
    {
        gameObject.SetActive(false);
    }
}
