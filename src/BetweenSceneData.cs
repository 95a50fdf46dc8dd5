/// <summary>
/// What the title scene hands to the Game scene. Static, so it survives Application.LoadLevel.
/// </summary>
public class BetweenSceneData {
	
	public static BetweenSceneData Instance = new BetweenSceneData();
	
	/// <summary>
	/// None until a class is chosen; Game then keeps its inspector default.
	/// </summary>
	public Game.CharacterType _characterType = Game.CharacterType.None;
	public bool _isDailyChallenge;
}
