/*
 * Builds world spell animations by instantiating a prefab from Resources and returning its
 * animation component. The roots prefab is read as the multi-turn type, whose countdown
 * StopCharacterFromMoving uses, and the others as the plain animation interface.
 */
using UnityEngine;

public class WorldSpellAnimationFactory {
	public WorldSpellAnimationFactory(){
	}

	private static IWorldSpellAnimation CreateAnimation(string path){
		GameObject go = (Object.Instantiate(Resources.Load(path))) as GameObject;
		// GetComponent with a Type can find the component by interface and returns null when the
		// prefab has none.
		return (go.GetComponent (typeof(IWorldSpellAnimation))) as IWorldSpellAnimation;
	}

	public static IWorldSpellAnimation CreateMendAnimation(){
		return CreateAnimation ("Art/WorldSpellAnimation/MendAnimation");
	}
	public static IWorldSpellAnimation CreateFireImpAnimation(){
		return CreateAnimation ("Art/WorldSpellAnimation/FireImpAnimation");
	}
	public static IWorldSpellAnimation CreateStepAnimation(){
		return CreateAnimation ("Art/WorldSpellAnimation/StepAnimation");
	}
	public static MultiTurnWorldSpellAnimation CreateRootsAnimation(){
		GameObject go = (Object.Instantiate (Resources.Load ("Art/WorldSpellAnimation/RootAnimation"))) as GameObject;
		return go.GetComponent <MultiTurnWorldSpellAnimation> ();
	}
}
