/*
 * Each frame, while enabled by clicking, this object's rotation eases about the z axis toward
 * guncontrol.metakid minus 60 degrees, using chamber3d.rotateFloat as the slerp fraction.
 */
using UnityEngine;

public class Spinning : MonoBehaviour {
	
	int rotateChamber;

	bool SpiningBool = true;

	void Update () 
	{rotateChamber = guncontrol.metakid - 60;
		
		if(SpiningBool)
		{rotate();
		}
	}
	
	public void rotate()
	{
		Quaternion target = Quaternion.AngleAxis(rotateChamber, Vector3.forward);
		
		transform.rotation = Quaternion.Slerp(transform.rotation, target, chamber3d.rotateFloat);
	}

	void OnMouseDown()
	{SpiningBool = !SpiningBool;
	}
}
