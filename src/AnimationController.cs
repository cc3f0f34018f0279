/*
 * Animates a top-down sprite from its Rigidbody2D velocity and keeps its draw order tied to its
 * height on screen. A coroutine started in Start wakes every frameRate seconds and picks a facing
 * from the larger velocity axis. It then steps through that direction's walk sprites, or shows the
 * idle sprite when the object is still, and mirrors the renderer when facing Left. Update re-sorts
 * the renderer and any ShadowCreator each frame, and setPlayerSprite copies every chosen sprite to
 * the shadow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationController : MonoBehaviour
{
	public enum Direction
	{
		Forward, Right, Backwards, Left
	}

	public SpriteRenderer objectRenderer;
	public ShadowCreator shadowCreator;
	public Sprite[] walkForwardSequence;
	public Sprite forwardSprite;
	public Sprite[] walkBackwardSequence;
	public Sprite backwardSprite;
	public Sprite[] walkSidewaysSequence;
	public Sprite sidewaysSprite;

	public float frameRate = .1f;

	public virtual void Start()
	{
		StartCoroutine(animationController());
	}

	
	void Update()
	{
		// Lower on screen draws in front: y = 1.26 gives -12.6, rounded to -13, which sorts above
		// an object at y = 2 (order -20).
		objectRenderer.sortingOrder = Mathf.RoundToInt(getPosition() * -10f);
		if(shadowCreator != null)
		{
			shadowCreator.setSortingOrder(Mathf.RoundToInt(getPosition() * -10f));
		}
	}
	public virtual float getPosition()
	{
		return transform.position.y;
	}

	public virtual Sprite[] getOverrideSprites(Direction direction)
	{
		if(direction == Direction.Forward)
		{
			return walkForwardSequence;
		}else if(direction == Direction.Right || direction == Direction.Left)
		{
			return walkSidewaysSequence;
		}else if(direction == Direction.Backwards)
		{
			return walkBackwardSequence;
		}

		// A null here, or an unassigned sequence field, sends the coroutine to the branch that
		// only advances frame against walkForwardSequence's length.
		return null;
	}
	IEnumerator animationController()
	{
		
		int frame = 0;
		Direction lastDir = Direction.Forward;
		while(true)
		{
			// The shadow is looked up on this GameObject, not on the children, and only when the
			// renderer's transform has at least one child; once one is found the lookup stops.
			if(shadowCreator == null)
			{
				for(int i = 0;i < objectRenderer.transform.childCount;i++)
				{
					
					shadowCreator = GetComponent<ShadowCreator>();
				}
			}
			if(GetComponent<Rigidbody2D>().velocity.magnitude > 0)
			{
				// The larger axis wins. On a tie, such as velocity (1, 1), the horizontal branch
				// picks Right or Left.
				if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) )
				{
					
					if(GetComponent<Rigidbody2D>().velocity.y > 0)
					{
						lastDir = Direction.Backwards;
						
					}else if(GetComponent<Rigidbody2D>().velocity.y < 0)
					{
						lastDir = Direction.Forward;
					
					}
				}else
				{
					if(GetComponent<Rigidbody2D>().velocity.x > 0)
					{
						lastDir = Direction.Right;
						
					}else if(GetComponent<Rigidbody2D>().velocity.x < 0)
					{
						lastDir = Direction.Left;
						
					}
				}
				// That method clamps the frame, and the override sprite set just below replaces
				// its sprite within the same tick.
				setPlayerSpriteWithDir(lastDir, frame);
				if(getOverrideSprites(lastDir) != null)
				{
					
					// frame can exceed a shorter sequence after a direction change, so it wraps
					// before indexing.
					if(frame >= getOverrideSprites(lastDir).Length)
					{
						frame = 0;
					}
					setPlayerSprite(getOverrideSprites(lastDir)[frame]);
					
					// Advance after drawing and wrap at the end, so with four sprites the shown
					// indexes run 0, 1, 2, 3, 0.
					frame ++;
					if(frame == getOverrideSprites(lastDir).Length)
					{
						frame = 0;
					}
				}else
				{
					frame ++;
					
					if(frame == walkForwardSequence.Length)
					{
						frame = 0;
					}
				}
				
			}else
			{
				// Stopping resets the cycle so the next walk starts on its first sprite, while
				// lastDir is kept so the idle sprite faces the last movement.
				frame = 0;
				if(lastDir == Direction.Forward)
				{
					
					setPlayerSprite(forwardSprite);
				}else if(lastDir == Direction.Right || lastDir == Direction.Left)
				{
					
					setPlayerSprite(sidewaysSprite);
				}else if(lastDir == Direction.Backwards)
				{
					
					setPlayerSprite(backwardSprite);
				}
			}
			
			if(lastDir == Direction.Left)
			{
				
				// Left reuses the sideways sprites, mirrored by a 180° turn about Y; every other
				// direction resets the rotation.
				objectRenderer.transform.eulerAngles = new Vector3(0,180,0);
				
				if(shadowCreator != null)
				{
				}
			}else if(lastDir == Direction.Forward || lastDir == Direction.Backwards || lastDir == Direction.Right)
			{
				
				objectRenderer.transform.eulerAngles = new Vector3(0,0,0);
				if(shadowCreator != null)
				{
				}
			}
			yield return new WaitForSeconds(frameRate);
		}
	}

	/// <summary>
	/// An out-of-range frame is clamped to the last sprite rather than wrapped, e.g. frame 5 on a
	/// three-sprite sequence shows index 2.
	/// </summary>
	public virtual void setPlayerSpriteWithDir(Direction dir, int frame)
	{
		
		if(dir == Direction.Forward)
		{
			if(walkForwardSequence.Length <= frame)
			{
				frame = walkForwardSequence.Length-1;
			}
			setPlayerSprite(walkForwardSequence[frame]);
		}else if(dir == Direction.Right || dir == Direction.Left)
		{
			if(walkSidewaysSequence.Length <= frame)
			{
				frame = walkSidewaysSequence.Length-1;
			}
			setPlayerSprite(walkSidewaysSequence[frame]);
		}else if(dir == Direction.Backwards)
		{
			if(walkBackwardSequence.Length <= frame)
			{
				frame = walkBackwardSequence.Length-1;
			}
			setPlayerSprite(walkBackwardSequence[frame]);
		}
	}

	public void setPlayerSprite(Sprite sprite)
	{
		objectRenderer.sprite = sprite;
		
		if(shadowCreator != null)
		{
			shadowCreator.setShadowSprite(sprite);
		}
	}
}
