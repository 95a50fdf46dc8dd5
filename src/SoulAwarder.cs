/// <summary>
/// Adds a fixed number of souls to a SoulEater each time the given formation raises its killed
/// event.
/// </summary>
public class SoulAwarder
{
    int _numSouls;
    SoulEater _soulEater;

    public SoulAwarder( int numSouls, CombatFormation formation, SoulEater soulEater )
    {
        _numSouls = numSouls;
        _soulEater = soulEater;

        formation.FormationKilledEvent += Killed;
    }

    void Killed()
    {
        _soulEater.AddSouls( _numSouls );
    }
}
