using UnityEngine;

/// <summary>
/// A plain data holder, not a component. The constructor stores both values without checks.
/// </summary>
public class ADCVideoZone
{
  public ADCVideoZoneType zoneType;
  public string zoneId = string.Empty;

  /// <summary>
  /// Initialize new instance of <see cref="ADCVideoZone"/> representing a video zone of the given type
  /// </summary>
  /// <param name="newZoneId">Newly requested video zone identificator</param>
  /// <param name="newVideoZoneType">Type of the video zone</param>
  public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
  {
    this.zoneId = newZoneId;
    this.zoneType = newVideoZoneType;
  }
}
