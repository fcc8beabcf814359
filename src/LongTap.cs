/*
 * Sets Stick.cubierto while a touch that began on this GameObject is held, and clears it when that
 * touch ends. The EasyTouch handlers are subscribed in OnEnable and removed in OnDisable and
 * OnDestroy.
 */
using UnityEngine;

public class LongTap : MonoBehaviour {

	void OnEnable() {
		EasyTouch.On_TouchStart += On_TouchStart;
		EasyTouch.On_TouchDown += On_TouchDown;
		EasyTouch.On_TouchUp += On_TouchUp;
	}

	void OnDisable() {
		UnsubscribeEvent();
	}

	void OnDestroy() {
		UnsubscribeEvent();
	}

	void UnsubscribeEvent() {
		EasyTouch.On_TouchStart -= On_TouchStart;
		EasyTouch.On_TouchDown -= On_TouchDown;
		EasyTouch.On_TouchUp -= On_TouchUp;

	}

	// At the touch beggining
	public void On_TouchStart(Gesture gesture){
		// The pickObject check limits the effect to touches on this object.
		if (gesture.pickObject == gameObject) {
			Stick.cubierto=true;
		}
	}

	//Touching
	public void On_TouchDown(Gesture gesture){
		if (gesture.pickObject == gameObject) {
		}
	}

	// At the touch end
	public void On_TouchUp(Gesture gesture){
		if (gesture.pickObject == gameObject) {
			Stick.cubierto=false;

		}
	}


	
}
