/*
 * Signature for a mana change callback that carries an int delta.
 */
using UnityEngine;

namespace ISorcererManaSystemSpace {
    public delegate void ManaChangedDelegate(int delta);
}
