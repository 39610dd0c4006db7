using UnityEngine;

//-----------------------------------------
//     A transform as it was when taken
//-----------------------------------------
// Keeps the starting place of an object that tweens move around, to put it back later.
public class TotInitialTransform
{
	Transform MyTransform;

	public Vector3 Position;
	public Vector3 LocalPosition;
	Quaternion LocalRotation;
	Vector3 LocalScale;

	public TotInitialTransform( Transform t )
	{
		MyTransform = t;
		Position = t.position;
		LocalPosition = t.localPosition;
		LocalRotation = t.localRotation;
		LocalScale = t.localScale;
	}

	public void Reset_T_ToOriginal()
	{
		MyTransform.localPosition = LocalPosition;
		MyTransform.localRotation = LocalRotation;
		MyTransform.localScale = LocalScale;
	}
}
