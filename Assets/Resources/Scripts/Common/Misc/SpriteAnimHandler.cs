/*
 * Plays a flipbook animation from a grid of tiles in the renderer's main texture by scaling the
 * texture to one tile and stepping its offset, and can also spin the object and pulse its material
 * alpha while it plays. StartAnim launches the texture coroutine first, which sets _isPlaying. The
 * rotation and alpha coroutines run only while that flag stays true, so they end when the texture
 * pass finishes or StopAnim clears it.
 */
using UnityEngine;
using System.Collections;

/*
// How the texture is layed out
// 
//      |----tilesX----|
//  ---O-----------------------
//  |  |0 | 1 | 2 | 3 | 4 | 5 |
//  t  |-------------------------
//  i a|6 | 7 | 8 | 9 | 10| 11|
//  l l|-------------------------
//  e  |12| 13| 14| 15| 16| 17|
//  s  |------------------------
//  Y  |------------------------
//  |  |------------------------
//  |  |------------------------
//  -------------------------- Total 18 tiles : ex)TilesX=6 , TilesY=3
//  이미지 속도는 DeltaTime계산이 되기때문에 CPU영향을 많이 받는다. 
// 
// Set the appropriate tilesX, tilesY in the inspector
*/

public class SpriteAnimHandler : MonoBehaviour
{
	public int tilesX;
	public int tilesY;

	public bool		_autoStart = false;

	public bool _isRotate = false;
	public bool _isShrink = false;
	public bool _hideEnd = false;
	
	[HideInInspector]
	public float duration;
	public float _loopDuration = 1.0f;
	
	public bool		_isLooping = true;
	
	private bool _isPlaying = false;
	
	private Vector2	currTextureOffset = Vector2.zero;
	
	void OnEnable()
	{
		if(true == _autoStart)
		{
			StartAnim(_loopDuration, _isLooping);
		}
	}
	
	void OnDisable()
	{
		StopAnim();
	}

	public void StartAnim(float loopDuration, bool isLooping = true)
	{
		_isLooping = isLooping;
		
		UpdateAnimSpeed(loopDuration);
		
		// Must start before the two below, because its first run sets _isPlaying to true and the
		// rotation and alpha coroutines check that flag before their first frame.
		StartCoroutine("Animate_Texture");

		if(_isRotate)
		{
			StartCoroutine("Animate_Rotation");
		}
		
		if(_isShrink)
		{
			StartCoroutine("Animate_Shrink");
		}
	}

	public void UpdateAnimSpeed(float loopDuration)
	{
		duration = loopDuration;
	}

    public void StopAnim()
    {
        StopCoroutine("Animate_Texture");
		StopCoroutine("Animate_Rotation");

        _isPlaying = false;
    }

    public bool IsPlaying()
    {
        return _isPlaying;
    }
    
	IEnumerator Animate_Texture()
	{
		_isPlaying = true;
		float stepOffsetX = 1.0f / tilesX;
		float stepOffsetY = 1.0f / tilesY;

		do
		{
			int currTileX = 0;
			// Texture offsets count from the bottom, so starting at the top row (tilesY - 1) shows
			// tile 0 of the grid first.
			int currTileY = tilesY - 1;
			
			transform.renderer.material.mainTextureScale = new Vector2(stepOffsetX, stepOffsetY);		
			currTextureOffset.x = 0;
			currTextureOffset.y = currTileY * stepOffsetY;
					
			for (int i = 0; i < (tilesX*tilesY); i++)
			{
				transform.renderer.material.mainTextureOffset = currTextureOffset;
			
				float loopDuration = duration;
				// Each frame lasts the loop time divided by the tile count. It is read fresh every
				// frame, so UpdateAnimSpeed changes the speed mid-play; e.g. 6x3 tiles with a
				// duration of 1.8 gives 0.1 s per frame.
				float animateStep = duration * stepOffsetX * stepOffsetY;
						
				yield return new WaitForSeconds(animateStep);
				
				if(currTileX == (tilesX - 1))
				{
					currTileX = 0;
					currTileY = Mathf.Max(currTileY - 1, 0);
				}
				else
				{
					currTileX++;
				}

				currTextureOffset.x = currTileX * stepOffsetX;		
				currTextureOffset.y = currTileY * stepOffsetY;
			}
		
		}while(_isLooping);
		
		_isPlaying = false;
		
		// Reached only after a non-looping play; deactivating the object also runs OnDisable.
		if(_hideEnd)
		{
			gameObject.SetActiveRecursively(false);
		}
		
	}
	
	IEnumerator Animate_Rotation()
	{
		while(_isPlaying)
		{
			yield return null;
			
			float rotateStep = 360.0f * Time.deltaTime;
			transform.Rotate(Vector3.forward, -rotateStep);
		}
	}
	
	IEnumerator Animate_Shrink()
	{
		bool phase = true;
		while(_isPlaying)
		{
			yield return null;
			
			Color c = transform.renderer.material.color;
			
			if(phase)
			{
				// Alpha falls until it drops below 0.5, then rises until it passes 1.0, at 1/1.5
				// per second, so each half of the pulse takes about 0.75 s.
				c.a -= Time.deltaTime/1.5f;
				
				if(c.a < 0.5f)
				{
					phase = false;
				}
			}
			else
			{
				c.a += Time.deltaTime/1.5f;
				
				if(c.a > 1.0f)
				{
					phase = true;
				}
			}
			transform.renderer.material.color = c;
		}
	}		
}
