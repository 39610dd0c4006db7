/*
 * Moves the object from a start point to a target by running X and Y through separate animation
 * curves in a coroutine, then calls OnFinished. Both public entry points copy the start, draw a
 * random X bend factor into the shared Multipliers field, pick one of two X curves at random and
 * start Move. MoveFromToTransform reads the followed transform's position once, at the start, so
 * later motion of that transform is not tracked. Move keeps the object's current z, and starting a
 * second move while one runs overwrites Multipliers for both.
 */
using UnityEngine;
using System.Collections;

public class CurvedGoToPoint : MonoBehaviour {

	public delegate void OnFinished_Delegate();
	public OnFinished_Delegate OnFinished;
	public Transform tToFollow;
	[SerializeField] public AnimationCurve CurveX;
	public AnimationCurve CurveX2;
	public AnimationCurve CurveY;
	public Vector3 InitialPosition;
	Vector2 Multipliers;

	// Use this for initialization
	void Start () {
	
	}


	public void MoveFromToTransform(Vector3 InitPos, Transform _tFollow, float Time)
	{ 
		tToFollow = _tFollow;   
		
		InitialPosition = ToolBox.V3CloneFrom(InitPos);

		// Only x is random (-0.2 to 0.3); it bends the X path early in the flight and fades out by
		// the end.
		Multipliers = new Vector2(Random.Range(-0.2f,0.3f),1f);
		 


		// The int overload of Random.Range excludes its max, so this yields 0 or 1 and each X
		// curve has even odds.
		AnimationCurve ac = Random.Range(0,2)==1?CurveX : CurveX2;
		
		Vector3 to =tToFollow.position;
		to.z = InitPos.z;

		StartCoroutine(Move(InitialPosition,to,ac,CurveY,Time));
	}



	
	public void MoveFromTo(Vector3 InitPos, Vector3 _to, float Time)
	{
		InitialPosition = ToolBox.V3CloneFrom(InitPos); 
		
		Multipliers = new Vector2(Random.Range(-0.2f,0.3f),1f);
		
		 
		
		AnimationCurve ac = Random.Range(0,2)==1?CurveX : CurveX2;
		
		
		StartCoroutine(Move(InitialPosition,_to,ac,CurveY,Time));
	}

	// Update is called once per frame
	void Update () {

	   
	 }

	IEnumerator Move(Vector3 pos1, Vector3 pos2, AnimationCurve  acx,AnimationCurve  acy, float time)
	{  
		float timer =0f;
	
		while(timer<=time){
			// With Multipliers.x 0.2 the factor is 1.2 at the start and falls linearly to 1 at the
			// end, so X overshoots or lags early and converges on the curve.
			float XMultiplier = 1 + Multipliers.x  * (1f - (timer/time) );
			float LerpX = Mathf.LerpUnclamped(pos1.x,pos2.x,XMultiplier * acx.Evaluate(timer/time));
			float LerpY = Mathf.LerpUnclamped(pos1.y,pos2.y,acy.Evaluate(timer/time));  
		
			transform.position = new Vector3 (LerpX,LerpY, transform.position.z);
			timer += Time.deltaTime;
			
			yield return null;
		}
		// The last frame seldom lands on the full time, so the end of the curves is set before it finishes.
		transform.position = new Vector3 (Mathf.LerpUnclamped(pos1.x,pos2.x,acx.Evaluate(1f)),Mathf.LerpUnclamped(pos1.y,pos2.y,acy.Evaluate(1f)), transform.position.z);
		
		// Runs only after the final position is set, so listeners see the object at the end of the
		// curves.
		if(OnFinished!=null)
		{
			OnFinished();
		} 
	}
}
