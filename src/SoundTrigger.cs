using UnityEngine;

public class SoundTrigger : StateMachineBehaviour {
    [SerializeField]
    private SoundHandler.SOUND_TYPE Soundtype = SoundHandler.SOUND_TYPE.WALK;

    // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Skipped until a SoundHandler has woken; each entry into the state plays Soundtype on the
        // player source.
        if(SoundHandler.instance != null)
        {
            SoundHandler.instance.PlayPlayerSounds(Soundtype);
        }
    }
}
