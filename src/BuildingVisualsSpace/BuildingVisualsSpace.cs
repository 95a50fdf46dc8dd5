/*
 * Parameterless, void callback signature named for a button click.
 */
namespace BuildingVisualsSpace {

    public delegate void ButtonClickedDelegate();
}
