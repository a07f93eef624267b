using UnityEngine;

public class SalamanWithBabyHandler : MonoBehaviour {
    Animator anim;
    float H_Value = 0;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        // Builds outside the editor read the on-screen joypad; the editor reads the Horizontal
        // axis.
        if (!Application.isEditor)
        {
            H_Value = JoyPadScript.instance.H_value;
        }
        else
        {
            H_Value = Input.GetAxis("Horizontal");
        }
        anim.SetFloat("HorizMovement", H_Value);
    }
}
