/*
 * Parameterless, void callback signature named for a finished event.
 */
namespace EventSpawningSpace {

    public delegate void EventFinishedDelegate();

}
