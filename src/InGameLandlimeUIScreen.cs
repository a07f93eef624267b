/*
 * An animator state behaviour that, on entering its state, records its InGameUIScreens value as
 * the manager's current screen. It then activates the object in the manager's states whose name
 * equals that value's text, and deactivates it again on exit.
 */
using UnityEngine;
using System.Linq;

public class InGameLandlimeUIScreen : StateMachineBehaviour {

	private GameObject screen;
    public InGameLandlimeUIManager.InGameUIScreens thisScreen = InGameLandlimeUIManager.InGameUIScreens.FightStart;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        InGameLandlimeUIManager.Instance.curentScreen = thisScreen;
        GameObject screen = InGameLandlimeUIManager.Instance.states.Where(obj => obj.name == InGameLandlimeUIManager.Instance.curentScreen.ToString()).SingleOrDefault();
		this.screen = screen;
		screen.SetActive(true);
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{ 
		screen.SetActive(false);
	}
}
