using UnityEngine;

public class VariableSpeedAnimation : AnimationController {
	public Sprite[] runForwardSequence;
	public Sprite[] runBackwardSequence;
	public Sprite[] runSidewaysSequence;
	
	public float overrideSpeed =2f;
	
	/// <summary>
	/// When moving faster than overrideSpeed, the run frames are used. frame must be a valid index
	/// into the chosen run array.
	/// </summary>
	public override void setPlayerSpriteWithDir(Direction dir, int frame){
		if(GetComponent<Rigidbody2D>().velocity.magnitude > overrideSpeed){
			if(dir == Direction.Forward){
				setPlayerSprite(runForwardSequence[frame]);
			}else if(dir == Direction.Right || dir == Direction.Left){
				setPlayerSprite(runSidewaysSequence[frame]);
			}else if(dir == Direction.Backwards){
				setPlayerSprite(runBackwardSequence[frame]);
			}
		}else{
			base.setPlayerSpriteWithDir(dir,frame);
		}
	}

	/// <summary>
	/// Below overrideSpeed the base result (the walk frames) is returned. Above it, null is returned
	/// for any direction that is not listed.
	/// </summary>
	public override Sprite[] getOverrideSprites(Direction direction){
		if(GetComponent<Rigidbody2D>().velocity.magnitude > overrideSpeed){
			if(direction == Direction.Forward){
				return runForwardSequence;
			}else if(direction == Direction.Right || direction == Direction.Left){
				return runSidewaysSequence;
			}else if(direction == Direction.Backwards){
				return runBackwardSequence;
			}
		}else{
			return base.getOverrideSprites(direction);
		}
		return null;
	}
}
