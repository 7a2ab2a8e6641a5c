/*
 * Gives other code the on-screen joystick's sizes and switches its visibility. It measures the
 * base and direction sprites at Awake, hides both at Start, and tells whether a screen point lies
 * inside the allowed input region.
 */
using UnityEngine;

public class JoystickController : MonoBehaviour
{
	public Transform _joystickDir = null;
	
	// joystick은 이 영역 안에서 활성화 된다.
	public Vector2 _normalizedInputArea = new Vector2(1.0f, 1.0f);

	private Vector2	_joystickImageSize = Vector2.zero;
	private Vector2 _joystickDirImageSize = Vector2.zero;	
	
	// Use this for initialization
	void Awake () 
	{
		SimpleSprite imgSprite = transform.GetComponent<SimpleSprite>();
		// Half the sprite size, i.e. the distance from the centre to the edge.
		_joystickImageSize.x = 0.5f * imgSprite.width;
		_joystickImageSize.y = 0.5f * imgSprite.height;
		
		if(null != _joystickDir)
		{
			imgSprite = _joystickDir.GetComponent<SimpleSprite>();
			_joystickDirImageSize.x = 0.5f * imgSprite.width;
			_joystickDirImageSize.y = 0.5f * imgSprite.height;
		}
	}

	void Start()
	{
		transform.renderer.enabled = false;
		if(null != _joystickDir)
		{
			_joystickDir.renderer.enabled = false;
		}
	}

	public bool IsInJoystickInputArea(float inputPosX, float inputPosY)
	{
		float normalizedPosX = inputPosX/(float)Screen.width;
		float normalizedPosY = inputPosY/(float)Screen.height;
		
		// Both coordinates are fractions of the screen, tested with strict less-than; e.g. an area
		// of (0.5, 1) on a 1280-wide screen accepts x below 640.
		if(normalizedPosX < _normalizedInputArea.x && normalizedPosY < _normalizedInputArea.y)
		{
			return true;
		}
		
		return false;
	}
	
	public Vector2 GetJoystickSize()
	{
		return _joystickImageSize;
	}
	
	public Vector2 GetJoystickDirSize()
	{
		return _joystickDirImageSize;
	}

	public void SetActive(bool bActive)
	{		
		// Returns early when the state doesn't change, so the direction sprite is recentred only
		// when the joystick is switched.
		if(transform.renderer.enabled == bActive)
			return;
				
		transform.renderer.enabled = bActive;

		if(null != _joystickDir)
		{
			_joystickDir.renderer.enabled = bActive;
			_joystickDir.localPosition = new Vector3(0, 0, 1);
		}
	}
}
