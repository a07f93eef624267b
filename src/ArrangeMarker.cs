/*
 * Editor helper: when ArrangeTheMarker is ticked, the next gizmo draw places every child
 * MarkerInfo along the line from LeftMostPoint toward RightMostPoint, then clears the flag.
 */
using UnityEngine;

public class ArrangeMarker : MonoBehaviour {

	public bool ArrangeTheMarker;
	public Transform LeftMostPoint;
	public Transform RightMostPoint;

	// Use this for initialization
	void Start () {

		MarkerInfo[] markerInfo = gameObject.GetComponentsInChildren<MarkerInfo> ();
	
		for(int i = 0;i < markerInfo.Length; i++)
		{

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnDrawGizmos()
	{
		if(ArrangeTheMarker)
		{
			MarkerInfo[] markerInfo = gameObject.GetComponentsInChildren<MarkerInfo> ();

			float length = Vector3.Distance(LeftMostPoint.position,RightMostPoint.position);
			for(int i = 0;i < markerInfo.Length; i++)
			{
				// SpwanDistance is a percentage of the span: a 20-unit span and SpwanDistance 25
				// put the marker 5 units from the left point.
				float dist = length*markerInfo[i].SpwanDistance*0.01f;

				markerInfo[i].transform.position = LeftMostPoint.position + (RightMostPoint.position - LeftMostPoint.position).normalized*dist;
			}
			ArrangeTheMarker = false;
		}
	}
}
