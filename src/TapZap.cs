/*
 * Floating value label for taps, reused from the "FXTapCommon" pool. Init places it, resets the
 * text's offset and alpha, and formats the value through Currency; FixedUpdate then lifts it 1.3
 * units per second and fades the text until it despawns after 1.3 seconds.
 */
using UnityEngine;
using PathologicalGames;
using TMPro;

public class TapZap : MonoBehaviour {
	 
	 
	public TextMeshPro txtQty;
	
	float TextAlpha;
	
	public bool bIsTapBase;

	 	
	Currency Power;
	
	Vector3 CurrentPosition_txt;
	Vector3 CurrentPosition_obj;
	
	Vector3 InitT_Pos;
	bool Showing;
	float TimeToHide;
	// Use this for initialization (in Awake: a spawn is given its Init before Start would run)
	void Awake () {
		Power = new Currency();
		
		CurrentPosition_txt = new Vector3(0,0,0);

		CurrentPosition_obj = new Vector3(0,0,0);
		// The text's local start is stored once so each reuse from the pool puts it back there.
		InitT_Pos = new Vector3(txtQty.transform.localPosition.x,txtQty.transform.localPosition.y,txtQty.transform.localPosition.z);
	}
	
	public void Init(Vector3 initPos, double ValueToShow, float FontSize = 19.1f)
	{
		if(Power == null)
			Power = new Currency();
	
		
		CurrentPosition_obj.x = initPos.x ;
		CurrentPosition_obj.y = initPos.y ;
		CurrentPosition_obj.z = initPos.z;
		
		transform.position = CurrentPosition_obj;
		
		txtQty.transform.localPosition = InitT_Pos;

		TextAlpha = 1f;
		
		txtQty.color = new Color(txtQty.color.r,txtQty.color.g,txtQty.color.b,TextAlpha);
		 
		txtQty.fontSize = FontSize;
		
		// Power is kept across spawns; only its value changes with each Init.
		Power.Value = ValueToShow;
		Power.Rebase();
		 
		txtQty.text =  Power.GetString(false);

		TimeToHide = 1.3f;
		Showing = true;
	}
	
	private void KillMe()
	{
		Showing = false;
		txtQty.text = string.Empty;
		PathologicalGames.PoolManager.Pools["FXTapCommon"].Despawn(gameObject.transform);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(!Showing)
			return;
		
		TimeToHide -=Time.deltaTime;
		
		if(TimeToHide<=0)
		{
			KillMe();
		}
		
		CurrentPosition_obj.y += 1.3f * Time.deltaTime;
		
		transform.position = CurrentPosition_obj;
		
		// Alpha drops by 1 per second, reaching 0 at about 1 second, before the 1.3 second
		// despawn.
		TextAlpha -= Time.deltaTime;
		
		
		txtQty.color = new Color(txtQty.color.r,txtQty.color.g,txtQty.color.b,TextAlpha);
		
		
	}
}
