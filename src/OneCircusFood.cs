/*
 * Sets up a pooled food item on each spawn, giving it a random sprite, an upward push with
 * sideways force and a spin. It reports to CircusManager when it touches an object tagged
 * "CircusFatClown".
 */
using UnityEngine;

public class OneCircusFood : MonoBehaviour {

	public static string[]	Food_Sprites	= { "candy_01",
												"candy_02",
												"candy_03",
												"candy_04",
												"candy_05",
												"candy_06",
												"candy_07",
												"candy_08",
												"candy_09",
												"candy_10",
												"candy_11",
												"candy_11",
												"cookie",
												"jamon",
												"papas",
												"patapollo",
												"vaso" };

	public tk2dSprite MySprite	= null;

	Rigidbody MyRigid			= null;
	Vector3 ForceLaunch			= Vector3.zero;	// No lo definimos como local asi no creo instancias en cada lanzamiento.
	Vector3 TorqueForce			= Vector3.zero;


	public void Initialize( bool IsFromRight = false, float x_AdditionalForce = 0f )
	{
		// Pooled items keep their fields between spawns, so the Rigidbody is looked up once and
		// reused.
		if( null == MyRigid )
		{
			MyRigid		= GetComponent<Rigidbody>();
			ForceLaunch	= new Vector3();
			TorqueForce	= new Vector3();
		}

		MySprite.SetSprite( Food_Sprites[ UnityEngine.Random.Range( 0, Food_Sprites.Length )] );
		// Clears velocity left over from the previous use before new force is added.
		MyRigid.velocity	= Vector3.zero;

		ForceLaunch.y	= UnityEngine.Random.Range( 100, 150 );
		// Integer Random.Range excludes the max, so y is 100 to 149 and x is 37 to 59 plus the
		// extra force.
		ForceLaunch.x	= UnityEngine.Random.Range( 37, 60 ) + x_AdditionalForce;

		if( IsFromRight )
			ForceLaunch.x	*= -1f;

		MyRigid.AddForce( ForceLaunch );

		TorqueForce.z	= UnityEngine.Random.Range( -100, 130 );
		MyRigid.AddTorque( TorqueForce );
	}

	void OnTriggerEnter( Collider other )
	{
		if( "CircusFatClown" != other.gameObject.tag ) return;

		CircusManager.Instance.OnFood_Hit_Clown( this );
	}
}
