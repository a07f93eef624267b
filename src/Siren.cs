using UnityEngine;

/// <summary>
/// Siren Component
/// Siren is fixed object during game play that starts rotating/glowing the moment player crosses a turn on event.
/// Siren makes a 'thweep-thweep' sound as you walk near it, when rotating/glowning.
/// </summary>
public class Siren : MonoBehaviour
{

    [SerializeField]
    private GameObject _SirenModel;


    #region Component API

    /// <summary>
    /// Turns the siren on
    /// </summary>
    void StartSiren()
    {
        // Activate the model and continue rotation
        _SirenModel.SetActive(true);
        // Requires a Rotator on the same object, since GetComponent otherwise returns null.
        GetComponent<Rotator>().StartRotatation();

        SoundHandler.instance.PlayEnemySound(SoundHandler.SOUND_TYPE.SIREN);
    }

    #endregion

    #region IResetable Implementation

    /// <summary>
    /// The name must stay Reset so that SendMessage("Reset") from ResetGameItemManager reaches it.
    /// This undoes StartSiren.
    /// </summary>
    public void Reset()
    {
        // Deactivate model and stop rotation
        _SirenModel.SetActive(false);
        GetComponent<Rotator>().StopRotation();
        SoundHandler.instance.ResetSiren();
    }

    #endregion

}
