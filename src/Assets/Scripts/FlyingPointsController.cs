/*
 * Shows a floating "+N" or "-N" label from Coins and Plus, which must both be set before Start
 * runs. The label waits half a second, rises a tenth of the screen height over half a second, then
 * destroys itself.
 */
using UnityEngine;

public class FlyingPointsController : MonoBehaviour {

	private int coins_;
	private bool plus_;
	
	public int Coins
	{
		get{return coins_;}
		set{coins_ = value;}
	}
	
	public bool Plus
	{
		get{return plus_;}
		set{plus_ = value;}
	}
	
	private tk2dTextMesh pointsText;
	private float fontScale;
	
	void Start () 
	{
		pointsText = GetComponent<tk2dTextMesh>();
		
		if(plus_)
		{
			pointsText.text = "+"+Coins;
		}
		else
		{
			pointsText.text = "-"+Coins;
		}
		
		pointsText.Commit();
		MoveUp();
	}
	
	private void MoveUp()
	{
		// The target is an absolute y, one tenth of GScreen.height above the current position, and
		// iTween calls DestroyObject by name once the move ends.
		float newY = transform.position.y+GScreen.height/10.0f;
		iTween.MoveTo(gameObject, 
							iTween.Hash("y", newY, 
									"delay", 0.5f, 
									"time", 0.5f, 
									"onComplete", "DestroyObject", 
									"easetype", iTween.EaseType.linear));
	}
	
	private void DestroyObject()
	{
		Destroy(gameObject);
	}
}
