using UnityEngine;

/// <summary>
/// Shows random and requested messages in a sliding bar
/// </summary>
public class KattierManager : MonoBehaviour
{
	// Static ref
	public static KattierManager Instance;

	// Control vars
	public Vector3 InitPos;

	// Refs
	public GameObject BarContainer;

	// General Messages
	private string[] GeneralMessages = new string[]
	{
		"Life if better if you earn money while #idling",
		"Time to #procastinate? Then taptaptaptap!!",
		"Science Fact: Seagulls can breath in the space",
		"Confirmed:hair changes color when you becomes powerful",
		"Did you see the #sky today?",
		"'Humans' are great pets, says Cats's leader",
		"S. Kurry scored today a 3point shot from Jupiter",
		"Will Nessy break his own record of 22 goals today?",
		"Would you like a Beef and Peas #cake?",
		"A 3head ant was found today in #FantasyCity",
		"''I cannot stop playing'', reports one guy",
	};

	// Refs
	public tk2dTextMesh txtMessage;

	void Awake()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		// Keeps the on-screen position; the bar is then pushed 0.5 up so each show/hide pair of
		// 0.5 moves returns it here.
		InitPos = ToolBox.V3CloneFrom( BarContainer.transform.localPosition );
		BarContainer.transform.position += new Vector3( 0f, 0.5f, 0f ); // Hide

		// Start random generator
		Invoke( "RandomMessage", Random.Range( 30, 60 ) );
	}

	void RandomMessage()
	{
		// Random.Range with ints excludes the max, so Length picks any index from 0 to Length-1.
		ShowMessage( GeneralMessages[Random.Range( 0, GeneralMessages.Length )] );
		// Reschedules itself, so a message appears every 30 to 79 seconds for the object's
		// lifetime.
		Invoke( "RandomMessage", Random.Range( 30, 80 ) );
	}

	/// <summary>
	/// Moves are relative, so a message that comes while the bar is shown only replaces the text
	/// and restarts the 6 s before HideBar.
	/// </summary>
	public void ShowMessage( string Text )
	{
		// Set text
		txtMessage.text = Text;

		// Show
		if( !IsInvoking( "HideBar" ) )
			iTween.MoveBy( BarContainer, iTween.Hash(
				"y", -0.5f, "time", 1.4f ) );

		// Hide
		CancelInvoke( "HideBar" );
		Invoke( "HideBar", 6f );
	}

	public void HideBar()
	{
		// Hide
		iTween.MoveBy( BarContainer, iTween.Hash(
			"y", 0.5f, "time", 1.4f ) );
	}

	void Update()
	{
		if( Input.GetKeyDown( KeyCode.K ) )
		{
			// Keyboard shortcut to trigger a message on demand.
			ShowMessage( "Test Kitter desde teclado" );
		}
	}
}
