/*
 * Drives the wheel's pointer and its drag rotation. FortuneArrowHandler tilts the arrow sprite
 * while a 2D trigger touches it, and snaps it back with a click sound when the contact ends.
 * FortuneWheelHandler turns its own transform from drag input, but only while rotateProcess is
 * true.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

#region Model: fortune arrow handler class
[System.Reflection.ObfuscationAttribute(Exclude = true)]
class FortuneArrowHandler: MonoBehaviour
{
	internal bool isTrigged;
	public Transform	arrowSprite;
	
	void OnTriggerStay2D(Collider2D other)
	{
		isTrigged = true;
		// Both positions are taken in screen space so the left/right test matches what the UI
		// camera shows; the arrow only tilts for colliders at or left of its own screen x.
		Vector3 sC = UICamera.mainCamera.WorldToScreenPoint(arrowSprite.position);
		Vector3 M = UICamera.mainCamera.WorldToScreenPoint(other.transform.position);
		if(M.x <= sC.x)
		{
			// Vector2.Angle is unsigned (0 to 180), so negating it always tilts the same way; e.g.
			// a direction of (-1,-1) gives 45 and a z angle of -45.
			float angle = Vector2.Angle(Vector3.down, Vector3.Normalize(other.transform.position - arrowSprite.position));
			arrowSprite.localEulerAngles = new Vector3(0f, 0f, -angle);
		}
		
	}
	
	
	
	void OnTriggerExit2D(Collider2D other)
	{
		isTrigged = false;
		SoundManager.PlayFX("wheel_click", true, 0.94f, 1f);
		// Tweens back to rest over 0.3 s, starting from a fixed -27° rather than the current tilt.
		TweenRotation tR = TweenRotation.Begin(arrowSprite.gameObject, 0.3f, Quaternion.identity);
		tR.from = new Vector3(0f, 0f, -27f);
	}
}
#endregion

#region Model: fortune wheel handler class
[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class FortuneWheelHandler : MonoBehaviour 
{
	public GUIWheelOfFortuneHandler GUIFortuneHandler;
	bool _rotateProcess = false;
	private bool rotateProcess
	{
		get
		{		
			return _rotateProcess;
		}
		set
		{
			_rotateProcess = value;
		}
	}
	float startAngle;
	
	internal BoxCollider _BoxCollider;
	void Awake()
	{
		_BoxCollider = transform.GetComponent<BoxCollider>();
		_BoxCollider.isTrigger = false;
		angl = transform.localEulerAngles.z;
	}
	
	float deltaTime;
	float angl;
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	public bool leftRotate = false;
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	void OnDrag(Vector2 delta)
	{
		if(!rotateProcess)
		{
			return;
		}
		
		Vector3 touch = UICamera.currentCamera.ScreenToWorldPoint(UICamera.currentTouch.pos)/0.004166667f;
		
		if(touch.y < 0f)
		{
			return;
		}
		
		leftRotate = delta.x < 0f;
		
		// a is the unsigned angle between the x axis and the touch-to-wheel direction; whether the
		// touch is above or below the wheel decides if it is subtracted from or added to
		// startAngle.
		float a = Vector2.Angle(Vector3.right, (transform.localPosition - touch).normalized);
		Vector3 eul = transform.localEulerAngles;
		if(touch.y > transform.localPosition.y)
		{
			eul.z = startAngle - a;
		}
		else
		{
		   eul.z = startAngle + a;
		}
		transform.localEulerAngles = eul;
	}
}
#endregion
