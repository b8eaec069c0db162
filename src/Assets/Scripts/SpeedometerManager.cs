/*
 * Draws the speedometer: a clipped bar whose width follows speed, and a gear number whose tint
 * moves from white toward red as speed rises. Start fills it from the hero controller, and
 * UpdateSpeedometer refreshes it with new values.
 */
using UnityEngine;

public class SpeedometerManager : MonoBehaviour {
	
	GameManager gameManager;
	
	tk2dTextMesh gearNumText;
	tk2dTextMesh xText;
	tk2dClippedSprite speedometerValueSprite;
	
	float speedometerValue_;
	public float SpeedometerValue {
		get { return speedometerValue_; }
		set { speedometerValue_ = value; }
	}
	
	void Awake () {
		gameManager = GameObject.Find(Params.GAME_MANAGER_NAME).GetComponent<GameManager>();
		
		speedometerValueSprite = GetComponentInChildren<tk2dClippedSprite>();
		gearNumText = GetComponentInChildren<tk2dTextMesh>();
		// The x label is found under the gear text and copies its color on every update.
		xText = Utils.FindChild(gearNumText.gameObject, "x_text").GetComponent<tk2dTextMesh>();
	}
	
	void Start () {
		UpdateSpeedometer(gameManager.GetHeroController().CurrentSpeed, gameManager.GetHeroController().CarInfo.MaxSpeed, gameManager.GetHeroController().CurrentGear, gameManager.GetHeroController().CarInfo.MinSpeed);
	}
	
	void Update () {
	}
	
	public void UpdateSpeedometer (float currentSpeed, float maxGearSpeed, int currentGear, float minSpeed) {
		float v = currentSpeed / maxGearSpeed;
		
		speedometerValueSprite.ClipRect = new Rect(speedometerValueSprite.ClipRect.x, speedometerValueSprite.ClipRect.y, v, speedometerValueSprite.ClipRect.height);
		
		// For example, min 20, max 100 and speed 60 give a bar width of 0.6 and a percentage of
		// 0.5, so the tint is (1, 0.5, 0.5). At max speed, green and blue reach 0.
		float percentage = (currentSpeed - minSpeed) / (maxGearSpeed - minSpeed);
		Color c = new Color(1, 1- percentage, 1-percentage, 1);
		gearNumText.text = "" + currentGear; 
		gearNumText.color = c;
		gearNumText.Commit();
		
		xText.color = gearNumText.color;
		xText.Commit();
	}
}
