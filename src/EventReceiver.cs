using UnityEngine;

/// <summary>
/// A set of receivers and the message they get, as switches and triggers hold them.
/// </summary>
[System.Serializable]
public class EventReceiver
{
    public GameObject[] receivers;
    public string message;

    /// <summary>
    /// Sends the message to each receiver.
    /// </summary>
    public void InformReceivers()
    {
        foreach (GameObject receiver in receivers)
        {
            receiver.SendMessage(message);
        }
    }
}
