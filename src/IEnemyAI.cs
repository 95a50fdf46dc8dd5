/// <summary>
/// Declares three interfaces: a mana source that supplies a generation delegate, reports and spends
/// mana and positions doobers; its visuals, which update totals and create doobers; and an
/// influence display. Omitted end positions default to the zero vector.
/// </summary>
public interface IManaSource {

    DecisionMaker.DecisionDelegate GetGenerationDelegate();
    bool HasAnyMana();
    void SpendMana(int spent, UnityEngine.Vector3 endPosition = new UnityEngine.Vector3());
	void Clear();
	void SetDooberPosition(UnityEngine.Vector2 dooberPos);
}

public interface IManaSourceVisuals {
    void UpdateMana(int total);
    void AddMana(int delta);
	void CreateDoober(UnityEngine.Vector2 startPosition, bool playSound, UnityEngine.Vector3 endPosition = new UnityEngine.Vector3());
}

public interface IInfluenceVisuals {
	void SetInfluence(int influence);
}
