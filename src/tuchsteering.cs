using UnityEngine;

/// <summary>
/// The steering wheel of Steering mode, drawn in the lower left corner. A touch that begins on the
/// wheel turns it by the angle the finger moves round its centre, held within plus or minus
/// maximumAngle; when the finger lifts, the wheel turns back to 0 at wheelFreeSpeed degrees a
/// second. PlayerCar_Script.xAxis is the wheel's angle divided by maximumAngle, so -1 to 1.
/// PlayerCar_Script switches this component off during dialogs.
/// </summary>
public class tuchsteering : MonoBehaviour {
	
	private PlayerCar_Script car;
	private Rect wheelRect;
	// The finger that holds the wheel, -1 while none does.
	private int wheelFinger = -1;
	
	// Use this for initialization
	void Start () {
		
		car = (PlayerCar_Script) GetComponent(typeof(PlayerCar_Script));
		
		wheelRect = new Rect(Screen.width * 0.02f, Screen.height * 0.55f, Screen.height * 0.4f, Screen.height * 0.4f);
		car.wheelCenter = wheelRect.center;
		car.pivot = car.wheelCenter;
	}
	
	// Update is called once per frame
	void Update () {
		
		bool held = false;
		foreach(Touch touch in Input.touches)
		{
			// Touches count from the bottom of the screen, the wheel's rect from the top.
			car.touchPosition = new Vector2(touch.position.x, Screen.height - touch.position.y);
			
			if(touch.phase == TouchPhase.Began && wheelRect.Contains(car.touchPosition))
			{
				wheelFinger = touch.fingerId;
				car.wheelTempAngle = getFingerAngle();
			}
			if(touch.fingerId == wheelFinger && touch.phase != TouchPhase.Ended)
			{
				// The wheel turns as far as the finger turned since the last frame, the short way
				// round.
				float turn = getFingerAngle() - car.wheelTempAngle;
				if(turn > 180)
					turn -= 360;
				if(turn < -180)
					turn += 360;
				car.wheelAngle = Mathf.Clamp(car.wheelAngle + turn, -car.maximumAngle, car.maximumAngle);
				car.wheelTempAngle = getFingerAngle();
				held = true;
			}
		}
		
		if(!held)
		{
			wheelFinger = -1;
			float back = car.wheelFreeSpeed * Time.deltaTime;
			if(Mathf.Abs(car.wheelAngle) <= back)
				car.wheelAngle = 0;
			else if(car.wheelAngle > 0)
				car.wheelAngle -= back;
			else
				car.wheelAngle += back;
		}
		
		PlayerCar_Script.xAxis = car.wheelAngle / car.maximumAngle;
	}
	
	/// <summary>
	/// Angle of the touch round the wheel's centre in degrees, clockwise on the screen.
	/// </summary>
	public virtual float getFingerAngle () {
		return Mathf.Atan2(car.touchPosition.y - car.wheelCenter.y, car.touchPosition.x - car.wheelCenter.x) * Mathf.Rad2Deg;
	}
	
	public virtual void OnGUI () {
		
		// The wheel is turned about its centre; the matrix is reset afterwards so that later
		// drawing is not turned.
		GUIUtility.RotateAroundPivot(car.wheelAngle, car.pivot);
		GUI.DrawTexture(wheelRect, car.steeringTexture);
		GUI.matrix = Matrix4x4.identity;
	}
}
