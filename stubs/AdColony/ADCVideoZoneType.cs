// Stand-in for the video ad SDK's zone type enum (ADCVideoZoneType), held by src/ADCVideoZone.cs.
public enum ADCVideoZoneType
{
}
